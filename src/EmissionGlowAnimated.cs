using UnityEngine;

public class EmissionGlowAnimated : MonoBehaviour {
    private Renderer rend;
    private Material mat;
    private float glow;

	// Use this for initialization
	void Start ()
    {
        rend = GetComponent<Renderer>();
        // Instance copy, so emission changes touch only this renderer.
        mat = rend.material;
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
