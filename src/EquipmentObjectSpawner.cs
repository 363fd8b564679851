/*
 * A placement preview for one piece of equipment. Its renderers follow the same visibility rule as
 * EquipmentObject and are tinted translucent red while a Wall overlaps and green otherwise. When
 * the spot is clear, this equipment is held and R is pressed, it creates objectToSpawn at the
 * preview's position and rotation, then clears the selection in EquipmentCont and Gun.equipment.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipmentObjectSpawner : MonoBehaviour
{
    public List<Renderer> rends;
    public bool canSpawn;
    public GameObject objectToSpawn;
    private float checker;
    public int equipmentNumber;

    private bool active;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // canSpawn is set back to true once no wall has touched for a second; OnTriggerStay
        // clears it and restarts the second, so a wall that stops touching frees the spot then.
        checker -= Time.deltaTime;
        if(checker <= 0)
        {
            canSpawn = true;
            checker = 1.0f;
        }
        if(canSpawn == false)
        {
            foreach (Renderer r in rends)
            {
                // Setting color first and then overwriting only the alpha of _Color keeps the red
                // or green; an alpha of 65 out of 255 leaves it about a quarter opaque. Reading
                // r.material gives each renderer its own material instance, so the shared asset is
                // untouched.
                r.material.color = Color.red;
                Color32 rgba = r.material.GetColor("_Color");
                rgba.a = 65;
                r.material.SetColor("_Color", rgba);
            }
        }else
        {
            foreach (Renderer r in rends)
            {
                r.material.color = Color.green;
                Color32 rgba = r.material.GetColor("_Color");
                rgba.a = 65;
                r.material.SetColor("_Color", rgba);
            }

            if(Gun.equipment == true)
            {
                if(EquipmentCont.equipmentNumber == equipmentNumber)
                {
                    if(Input.GetKeyDown(KeyCode.R))
                    {
                        // Because Gun.equipment is cleared here and read again just below, this
                        // preview hides on the same frame it places the object.
                        Instantiate(objectToSpawn, transform.position, transform.rotation);
                        EquipmentCont.equipmentNumber = 0;
                        Gun.equipment = false;
                    }
                }
            }
        }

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

    /// <summary>
    /// Any collider tagged Wall that overlaps the preview blocks placement; colliders with other
    /// tags are ignored.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if(other.tag == "Wall")
        {
            canSpawn = false;
            checker = 1.0f;
        }
    }


}
