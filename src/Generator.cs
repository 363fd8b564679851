/*
 * Shows generator power as a percentage on a slider and label, spins a rotor, and colours the
 * lights cyan while power is above zero and red at zero. Outside the hub the value follows
 * RandomMaster.powerOut. A hub generator reads 42 until a cell is used there, then 100. A player
 * inside the trigger who carries a fuel cell can press R to spend it, which refills powerOut to
 * 100.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Generator : MonoBehaviour
{
    public bool hub;
#region percentage
    public Slider slider;
    public Text powerPerc;

    private int percentage;
    #endregion

    public GameObject spinner;
    public List<GameObject> lights;
    private float speed;

    private bool nearPlayer;

    private bool hubPowered;

    void Start()
    {
        hubPowered = false;
    }
    
    void Update()
    {
        if (!hub)
        {
            // RoundToInt goes to the nearest whole number, so powerOut 0.4 gives 0 and shows red,
            // while 0.6 gives 1%.
            percentage = Mathf.RoundToInt(RandomMaster.powerOut);
        }
        else if (!hubPowered)
        {
            percentage = 42;
        }
        else
        {
            percentage = 100;
        }
        
        // Only a nearby player carrying a cell replaces the percentage with a magenta prompt.
        // Every other case shows the same cyan value or red 0%.
        if (nearPlayer)
        {
            if (CanvasCont.carryFuelCell)
            {
                powerPerc.color = Color.magenta;
                powerPerc.text = "'R' to Use Fuel Cell";
                if (Input.GetKeyDown(KeyCode.R))
                {
                    CanvasCont.carryFuelCell = false;
                    // Both writes happen on any generator, so using a cell in the hub also sets
                    // powerOut to 100.
                    RandomMaster.powerOut = 100f;
                    hubPowered = true;
                }
            }
            else
            {
                if (percentage > 0)
                {
                    powerPerc.color = Color.cyan;
                    powerPerc.text = percentage.ToString() + "%";
                }
                else
                {
                    powerPerc.color = Color.red;
                    powerPerc.text = "0%";
                }
            }
        }
        else
        {
            if (percentage > 0)
            {
                powerPerc.color = Color.cyan;
                powerPerc.text = percentage.ToString() + "%";
            }
            else
            {
                powerPerc.color = Color.red;
                powerPerc.text = "0%";
            }
        }


        // The maximum is set after the value, so the slider's range is 100 from the second frame
        // on.
        slider.value = percentage;
        slider.maxValue = 100f;

        // While powered the rotor snaps back to 200 degrees per second. At zero power it loses 20
        // per second, coming down to about zero after ten seconds from full speed.
        if (percentage > 0)
        {
            speed = 200f;
            foreach (GameObject light in lights)
            {
                // Reading .material gives each renderer its own material instance, so this
                // emission change affects only these lights.
                light.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.cyan);
            }
        }
        else
        {
            if (speed > 0f)
            {
                speed -= Time.deltaTime * 20f;
            }
            foreach (GameObject light in lights)
            {
                light.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.red);
            }
        }

        spinner.transform.Rotate(Vector3.up * Time.deltaTime * speed);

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
