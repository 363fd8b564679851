using UnityEngine;

public class SpookyTrigger : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            // Sets the spooky state once and removes the trigger so it cannot fire again.
            RandomMaster.spooky = 2;
            AudioPlayer.spookyPlay = 1;
            Destroy(gameObject);
        }
    }
}
