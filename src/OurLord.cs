using UnityEngine;

public class OurLord : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter(Collider other)
    {
        // Must be shot; the counter goes up in memory but is not saved.
        if (other.tag == "Bullet")
        {
            // Shows the pickup text for 3 seconds.
            CanvasCont.crawleyTextTimer = 3f;
            Destroy(gameObject);
            CanvasCont.yourCrawley++;
        }
    }
}
