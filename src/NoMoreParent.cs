using UnityEngine;

/// <summary>
/// Detaches from the parent at start so the object no longer follows it.
/// </summary>
public class NoMoreParent : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        transform.parent = null;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
