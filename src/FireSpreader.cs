/*
 * Runs a grenade's fire as a timed sequence keyed on seconds since Start: an explosion object
 * spawns once, small flames and a 2-unit trigger start at once, big flames and a 5-unit trigger
 * follow, then everything fades and the object destroys itself. Start picks the phase boundaries
 * and hides the renderer and collider; Update compares the running timer against them in nested
 * checks, so each later phase still runs the earlier phases' code every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class FireSpreader : MonoBehaviour
{
    public bool grenade;
    Renderer rend;
    float timer;
    public GameObject small;
    public GameObject big;

    public Light light;
    SphereCollider col;
    int fireTime;
    float bigFireTime;
    float stopBurnTime;
    float awayTime;
    AudioSource aud;
    public GameObject explode;
    bool exploded;

    public List<ParticleSystem> smallFires;
    public List<ParticleSystem> bigFires;
    // Use this for initialization
    void Start()
    {
        if (grenade == false)
        {
            Destroy(this.gameObject);
        }
        exploded = false;
        aud = this.GetComponent<AudioSource>();
        rend = this.GetComponent<Renderer>();
        col = this.GetComponent<SphereCollider>();
        rend.enabled = false;
        col.enabled = false;

        fireTime = 0;
        // Phase times are cumulative, e.g. big fire at 12 s, stop at 12 + 25 = 37 s, removal at 40
        // s.
        bigFireTime = fireTime + Random.Range(10f, 30f);
        stopBurnTime = bigFireTime + Random.Range(20f, 30f);
        awayTime = stopBurnTime + 3;

        // The clip starts at a random point up to 10 s in, and the volume starts at 0 so Update
        // can fade it in.
        aud.time = Random.Range(0f, 10f);
        light.intensity = 0;
        aud.volume = 0;
        foreach (ParticleSystem part in smallFires)
        {
            part.enableEmission = false;
        }
        foreach (ParticleSystem part in bigFires)
        {
            part.enableEmission = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        timer += 1 * Time.deltaTime;
        // fireTime is 0, so this holds from the first frame on.
        if (timer > fireTime)
        {
            if (exploded == false)
            {
                Instantiate(explode, this.transform.position, Quaternion.identity);
                exploded = true;
            }
            foreach (ParticleSystem part in smallFires)
            {
                part.enableEmission = true;
            }
            col.enabled = true;
            col.radius = 2;
            if (light.intensity < 3)
            {
                light.intensity += Time.deltaTime * 0.2f;
            }
            if (aud.volume < 1)
            {
                aud.volume += Time.deltaTime * 0.05f;
            }
            if (timer > bigFireTime)
            {
                foreach (ParticleSystem part in bigFires)
                {
                    part.enableEmission = true;
                }
                col.radius = 5;
                // While intensity is below 3, both this step and the one above apply, giving 0.4
                // per second.
                if (light.intensity < 6)
                {
                    light.intensity += Time.deltaTime * 0.2f;
                }
                if (timer > stopBurnTime)
                {
                    // The rise steps above keep running, so the volume's net fall is 0.95 per
                    // second and the light's is 2.6 to 2.8.
                    if (aud.volume > 0)
                    {
                        aud.volume -= Time.deltaTime * 1;
                    }
                    if (light.intensity > 0)
                    {
                        light.intensity -= Time.deltaTime * 3;
                    }
                    foreach (ParticleSystem part in smallFires)
                    {
                        part.enableEmission = false;
                    }
                    foreach (ParticleSystem part in bigFires)
                    {
                        part.enableEmission = false;
                    }
                    if (timer > awayTime)
                    {
                        Destroy(this.gameObject);
                    }
                }
            }
        }
    }
}
