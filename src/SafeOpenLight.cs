/*
 * Indicator light on a safe: it turns cyan once the parent SafeCrate's progress reaches its perc
 * threshold and goes black below it.
 */
using UnityEngine;

public class SafeOpenLight : MonoBehaviour {

    public int perc;

    float currentPerc;

    SafeCrate safe;

    Renderer rend;
    Material mat;

	// Use this for initialization
	void Start () {

        safe = GetComponentInParent<SafeCrate>();

        rend = GetComponent<Renderer>();

        // Reading material gives this renderer its own instance, so each light changes color
        // independently.
        mat = rend.material;



    }
	
	// Update is called once per frame
	void Update () {

        if(safe != null)
        {
            currentPerc = safe.progress;
        }
        else
        {
            // Retries the parent lookup each frame; until a SafeCrate is found, currentPerc stays
            // 0.
            safe = GetComponentInParent<SafeCrate>();
        }

        if(currentPerc < perc)
        {
            
            mat.SetColor("_EmissionColor", Color.black);
            mat.color = Color.black;
        }
        else
        {
            mat.SetColor("_EmissionColor", Color.cyan);
        }
	}
}
