/*
 * Shows its renderers only while Gun.equipment is true, no fuel cell is carried and its
 * equipmentNumber matches EquipmentCont.equipmentNumber. Otherwise every renderer is hidden, and
 * the check runs again each frame, so a change to any of the three takes effect on the next
 * Update.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EquipmentObject : MonoBehaviour
{
    public int equipmentNumber;

    private bool active;

    public List<Renderer> rends;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        active = Gun.equipment;

        if(CanvasCont.carryFuelCell == false)
        {
            if(active == true)
            {
                if(equipmentNumber != EquipmentCont.equipmentNumber)
                {
                    foreach (Renderer r in rends)
                    {
                        r.enabled = false;
                    }
                }else
                {
                    foreach (Renderer r in rends)
                    {
                        r.enabled = true;
                    }
                }
            }else
            {
                foreach (Renderer r in rends)
                {
                    r.enabled = false;
                }
            }
        }else
        {
            foreach (Renderer r in rends)
            {
                r.enabled = false;
            }
        }
        
    }
}
