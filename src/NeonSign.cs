/*
 * Flickers a sign's own emission between black and cyan, or green when green is set. At Start it
 * destroys itself one time in three. Each cycle stays lit until the last half second of a random
 * countdown.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class NeonSign : MonoBehaviour
{
    Renderer rend;
    Material mat;
    float flicker;
    int notHere;
    public bool green;
    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<Renderer>();
        // Renderer.material returns an instance for this renderer, so only this sign changes.
        mat = rend.material;
        flicker = Random.Range(5, 20);
        // Rolls 0 to 2, and 0 removes the sign.
        notHere = Random.Range(0, 3);
        if(notHere == 0)
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        flicker -= Time.deltaTime;
        if (flicker <= 0f)
        {
            // The next cycle lasts 0.5 to 20 seconds, with its final 0.5 seconds dark.
            flicker = Random.Range(0.5f, 20);
        }
        if (flicker < 0.5f)
        {
            mat.SetColor("_EmissionColor", Color.black);
        }
        else
        {
            if(!green)
            mat.SetColor("_EmissionColor", Color.cyan);
            else
            mat.SetColor("_EmissionColor", Color.green);
        }
    }
}
