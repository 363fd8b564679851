using UnityEngine;

public class Pamp : MonoBehaviour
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
        if (other.tag == "Player")
        {
            // Collected by touch and written to PlayerPrefs right away so it is kept across
            // sessions.
            AudioPlayer.pampCollectPlay = 1;
            CanvasCont.pampTextTimer = 3f;
            Destroy(gameObject);
            CanvasCont.yourPamps++;
            PlayerPrefs.SetInt("pamps", CanvasCont.yourPamps);
            // Save forces a disk write now rather than waiting for a normal quit.
            PlayerPrefs.Save();
        }
    }
}
