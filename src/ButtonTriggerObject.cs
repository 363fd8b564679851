/*
 * Each frame reads butOn from the ButPres on the same object and activates every listed object
 * while it is true, deactivating them all otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonTriggerObject : MonoBehaviour {

    public List<GameObject> objects;

    private bool on;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        on = GetComponent<ButPres>().butOn;

        if (on == true)
        {
            foreach (GameObject g in objects)
            {
                g.SetActive(true);
            }
        }
        else
        {
            foreach (GameObject g in objects)
            {
                g.SetActive(false);
            }
        }
    }
}
