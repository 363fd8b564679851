/*
 * Keeps the shared equipment selection in static fields: equipmentNumber picks the entry of
 * equipmentNames that is published as eName for other scripts, switches e1 on for 1 and e2 on for
 * 2, and turns both off for 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipmentCont : MonoBehaviour
{
    public List<string> equipmentNames;
    public static int equipmentNumber = 0;
    public static string eName;

    public GameObject e1;
    public GameObject e2;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // equipmentNames needs more entries than the highest number used or this index throws;
        // numbers above 2 leave e1 and e2 as they were.
        eName = equipmentNames[equipmentNumber];

        if(equipmentNumber == 0)
        {
            e1.SetActive(false);
            e2.SetActive(false);
        }
        if(equipmentNumber == 1)
        {
            e1.SetActive(true);
            e2.SetActive(false);
        }
        if(equipmentNumber == 2)
        {
            e1.SetActive(false);
            e2.SetActive(true);
        }
    }
}
