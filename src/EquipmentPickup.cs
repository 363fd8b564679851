/*
 * A world pickup that shows its prompt canvas while the player stands in its trigger, and on E
 * sets EquipmentCont.equipmentNumber to its own number and destroys itself. The prompt reads as a
 * replacement, naming the held item from EquipmentCont.eName, whenever the selection is not 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipmentPickup : MonoBehaviour
{
    private bool nearPlayer;

    public GameObject canvas;
    public Text text;
    public string equipmentName;
    public int equipmentNumber;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        canvas.SetActive(nearPlayer);
        if(EquipmentCont.equipmentNumber == 0)
        {
            text.text = "(E) Pick Up " + equipmentName;
        }else
        {
            text.text = "(E) Replace " + EquipmentCont.eName + " for " + equipmentName;
        }
        

        // The held equipment is overwritten rather than dropped: nothing is created for the item
        // being replaced.
        if(nearPlayer == true && Input.GetKeyDown(KeyCode.E))
        {
            EquipmentCont.equipmentNumber = equipmentNumber;
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            nearPlayer = true;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if(other.tag == "Player")
        {
            nearPlayer = false;
        }
    }
}
