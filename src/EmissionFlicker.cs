/*
 * Flickers an emissive glow, a light and the audio together from one countdown: all are on above
 * 0.5 seconds and off below it, and at zero the countdown restarts at a random 1 to 5 seconds, so
 * a restart at 3 gives 2.5 seconds lit, then 0.5 seconds dark.
 */
using UnityEngine;

public class EmissionFlicker : MonoBehaviour {
    private Renderer rend;
    private Material mat;
    private float onOff;

    public Light light;
    AudioSource aud;

    // Use this for initialization
    void Start ()
    {
        aud = GetComponent<AudioSource>();
        rend = GetComponent<Renderer>();
        mat = rend.material;
        // The integer overload of Random.Range excludes its maximum, so the first cycle starts at
        // 3 or 4.
        onOff = Random.Range(3, 5);
    }
	
	// Update is called once per frame
	void Update ()
    {
        onOff -= Time.deltaTime;

        if (onOff <= 0.5f)
        {
            mat.SetColor("_EmissionColor", Color.black);
            light.enabled = false;
            aud.volume = 0;
        }
        else
        {
            mat.SetColor("_EmissionColor", Color.cyan);
            light.enabled = true;
            aud.volume = 1;
        }

        if(onOff <= 0)
        {
            onOff = Random.Range(1f, 5f);
        }
    }
}
