using UnityEngine;

/// <summary>
/// Removes the object whenever it overlaps a trigger or collider tagged Water.
/// </summary>
public class NotUnderwater : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Water")
        {
            Destroy(gameObject);
        }
    }
}
