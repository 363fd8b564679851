/*
 * Weapon pickup. The trigger callbacks track whether a collider tagged Player is inside. Update
 * shows the prompt canvas only while one is, and pressing E then stores gunNumber in Armoury.gun
 * and destroys this pickup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class GunPickup : MonoBehaviour
{
    public int gunNumber;

    public bool nearPlayer;

    private Text text;

    public GameObject canvas;
    // Start is called before the first frame update
    void Start()
    {
        // Start needs a Text somewhere under canvas, because Update writes the prompt into it
        // every frame.
        text = canvas.GetComponentInChildren<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        canvas.SetActive(nearPlayer);

        text.text = "Press E to pick up weapon";

        if (nearPlayer && Input.GetKeyDown(KeyCode.E))
        {
            Armoury.gun = gunNumber;
            Destroy(this.gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            nearPlayer = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            nearPlayer = false;
        }
    }
}
