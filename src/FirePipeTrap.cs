/*
 * Switches a fire trap on and off every five seconds, turning the flame particles and a collider
 * object with it and easing a light's range toward 15 or 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class FirePipeTrap : MonoBehaviour
{
    public List<ParticleSystem> flames;
    public GameObject col;
    public Light light;
    public bool burning;
    float timer;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        timer -= 1 * Time.deltaTime;
        if (timer <= 0)
        {
            // The timer starts at 0, so the first frame flips burning and the trap's starting
            // state inverts at once.
            timer = 5;
            burning = !burning;
        }

        foreach (ParticleSystem part in flames)
        {
            part.enableEmission = burning;
        }
        col.SetActive(burning);

        if (burning == true)
        {
            if (light.range < 15)
            {
                light.range += Time.deltaTime * 5;
            }
        }
        else
        {
            if (light.range > 0)
            {
                light.range -= Time.deltaTime * 5;
            }
        }
    }
}
