using UnityEngine;

/// <summary>
/// Shows the fuel cell icon while the player is carrying one.
/// </summary>
public class HubHolder : MonoBehaviour
{
    //for the missions where you need to retrieve a "fuel cell"
    //in the hub its just a little changing icon
    public GameObject fuelCell;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        fuelCell.SetActive(CanvasCont.carryFuelCell);
    }
}
