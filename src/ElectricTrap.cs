/*
 * Drives a hazard the player switches on and off: while the player stands in the trigger zone, E
 * toggles it, and while it is on every listed collider, particle emission and light is enabled.
 * Each frame an active trap subtracts elapsed seconds from the shared RandomMaster.powerOut pool,
 * which the slider shows; once that pool reaches zero the trap is forced off and cannot be
 * switched back on.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ElectricTrap : MonoBehaviour {

    bool nearPlayer;
    /// <summary>
    /// Works only as an on/off state: Power sets it to 20 or 0, and nothing here counts it down.
    /// </summary>
    float power;

    public List<GameObject> electric;
    public List<Light> lights;

    public Text prompt;
    public Text onOff;
    public Slider powerSlide;

    void Start () {
	
	}
	
	void Update () {
	    if (power > 0)
        {
            // Each active trap drains the shared pool separately, so two traps on at once use 2
            // units per second, and a pool of 100 lasts 50 seconds.
            RandomMaster.powerOut -= Time.deltaTime;
            onOff.text = "ON";
            for (int i = 0; i < electric.Count; i++)
            {
                electric[i].GetComponentInChildren<Collider>().enabled = true;
                electric[i].GetComponent<ParticleSystem>().enableEmission = true;
            }
            foreach(Light l in lights)
            {
                l.enabled = true;
            }
        }
        else
        {

            onOff.text = "OFF";
            for (int i = 0; i < electric.Count; i++)
            {
                electric[i].GetComponentInChildren<Collider>().enabled = false;
                electric[i].GetComponent<ParticleSystem>().enableEmission = false;
            }
            foreach (Light l in lights)
            {
                l.enabled = false;
            }
        }

        powerSlide.value = RandomMaster.powerOut;
        powerSlide.maxValue = 100;

        if(RandomMaster.powerOut <= 0)
        {
            // Forcing power to zero here lets the else branch on the next frame turn off the
            // colliders, particles and lights.
            power = 0;
        }

        if(nearPlayer)
        {
            if(power <= 0)
            {
                if(RandomMaster.powerOut > 0)
                {
                    prompt.color = new Color(1, 0.64f, 0);
                    prompt.text = "Turn On (E)";
                    if(Input.GetKeyDown(KeyCode.E))
                    {
                        Power();
                    }
                }
                else
                {
                    prompt.color = Color.red;
                    prompt.text = "NO POWER";
                }
                
            }
            else
            {
                prompt.color = Color.cyan;
                prompt.text = "Turn Off (E)";
                if (Input.GetKeyDown(KeyCode.E))
                {
                    Power();
                }
            }

        }
        else
        {
            prompt.text = string.Empty;
        }
	}

    void Power()
    {
        // Switching on does nothing while the shared pool is empty; switching off always works.
        if(power <= 0)
        {
            if(RandomMaster.powerOut > 0)
            {
                power = 20f;
            }
            
        }
        else
        {
            power = 0f;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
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
