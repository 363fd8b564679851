/*
 * Lets a player carrying a fuel cell press R inside this trigger to install it. Installing marks
 * the left or right side of the linked FuelDoor and shows the fuel model. The prompt canvas shows
 * only while the locker is empty, the player is inside and a cell is carried.
 */
using UnityEngine;

public class FueloorLocker : MonoBehaviour
{

    public bool left;
    public bool right;
    public GameObject door;

    private bool nearPlayer;

    public GameObject canvas;

    public GameObject fuel;
    private bool active;

    void Start()
    {
        
    }
    
    void Update()
    {
        fuel.SetActive(active);
        if (!active)
        {
            if (nearPlayer)
            {
                if (CanvasCont.carryFuelCell)
                {
                    canvas.SetActive(true);
                    if (Input.GetKeyDown(KeyCode.R))
                    {
                        DoIt();
                        // active is only ever set to true here, so each locker takes a single cell
                        // and hides its prompt from then on.
                        active = true;
                        CanvasCont.carryFuelCell = false;
                    }
                }
                else
                {
                    canvas.SetActive(false);
                }
            }
            else
            {
                canvas.SetActive(false);
            }
        }
        else
        {
            canvas.SetActive(false);
        }
    }

    void DoIt()
    {
        // Both flags may be set, in which case both sides of the door are marked at once.
        if (left)
        {
            door.GetComponent<FuelDoor>().left = true;
        }
        if (right)
        {
            door.GetComponent<FuelDoor>().right = true;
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
