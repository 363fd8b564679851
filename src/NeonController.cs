/*
 * Drives the emission colour of two material assets with a random flicker. Because the materials
 * are assets, every renderer that uses them changes together. Colour indices are picked once at
 * Start. The flicker timer counts down, and whenever it is under 0.5 both materials emit black.
 * The level, RandomMaster.spooky and RandomMaster.powerOut decide how the timer is refilled. Once
 * EndRandomy.activated is set, the lights turn steady red, then flicker green after
 * EndRandomy.isOpen.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class NeonController : MonoBehaviour
{
    public Material mat;
    public Material mat2;
    int colour;
    int colour2;
    float flicker;
    // Start is called before the first frame update
    void Start()
    {
        // The integer range gives 5 to 29 seconds of steady light before the first dark moment.
        flicker = Random.Range(5, 30);
        // Level 1 always uses cyan (index 2). Later levels pick from all six colours.
        if(RandomMaster.level > 1)
        {
            colour = Random.Range(0, 6);
        }
        else
        {
            colour = 2;
        }
        colour2 = Random.Range(0, 6);
    }

    // Update is called once per frame
    void Update()
    {
        flicker -= Time.deltaTime;
        // While spooky is positive, the timer is re-rolled every frame from 0 to 0.8, so about 5
        // frames in 8 land under 0.5 and go dark, giving a fast stutter.
        if (RandomMaster.spooky <= 0f)
        {
            if (flicker <= 0f)
            {
                // When the timer runs out: with powerOut positive, the next wait is 0.5–50 seconds
                // below level 10 or 0–30 seconds from level 10; otherwise it is only 0–4 seconds.
                if (RandomMaster.powerOut > 0f)
                {
                    if (RandomMaster.level < 10)
                    {
                        flicker = Random.Range(0.5f, 50);
                    }
                    else
                    {
                        flicker = Random.Range(0f, 30);
                    }
                }
                else
                {
                    flicker = Random.Range(0f, 4);
                }
            }
        }
        else
        {
            flicker = Random.Range(0f, 0.8f);
        }


        if (!EndRandomy.activated)
        {
            // The last half second of each countdown is dark. For example, a refill of 3 gives 2.5
            // seconds lit, then 0.5 seconds dark.
            if (flicker < 0.5f)
            {
                mat.SetColor("_EmissionColor", Color.black);
                mat2.SetColor("_EmissionColor", Color.black);
            }
            else
            {
                // Index mapping, the same for both materials: 0 white, 1 red, 2 cyan, 3 blue, 4
                // magenta, 5 yellow.
                if (colour == 0)
                {
                    mat.SetColor("_EmissionColor", Color.white);
                }
                if (colour == 1)
                {
                    mat.SetColor("_EmissionColor", Color.red);
                }

                if (colour == 2)
                {
                    mat.SetColor("_EmissionColor", Color.cyan);
                }

                if (colour == 3)
                {
                    mat.SetColor("_EmissionColor", Color.blue);
                }

                if (colour == 4)
                {
                    mat.SetColor("_EmissionColor", Color.magenta);
                }

                if (colour == 5)
                {
                    mat.SetColor("_EmissionColor", Color.yellow);
                }

                if (colour2 == 0)
                {
                    mat2.SetColor("_EmissionColor", Color.white);
                }

                if (colour2 == 1)
                {
                    mat2.SetColor("_EmissionColor", Color.red);
                }
                
                if (colour2 == 2)
                {
                    mat2.SetColor("_EmissionColor", Color.cyan);
                }
                
                if (colour2 == 3)
                {
                    mat2.SetColor("_EmissionColor", Color.blue);
                }
                
                if (colour2 == 4)
                {
                    mat2.SetColor("_EmissionColor", Color.magenta);
                }
                
                if (colour2 == 5)
                {
                    mat2.SetColor("_EmissionColor", Color.yellow);
                }
            }
        }
        else
        {
            // Before isOpen, the red ignores the flicker timer completely.
            if (!EndRandomy.isOpen)
            {
                mat.SetColor("_EmissionColor", Color.red);
                mat2.SetColor("_EmissionColor", Color.red);
            }
            else
            {
                if (flicker < 0.5f)
                {
                    mat.SetColor("_EmissionColor", Color.black);
                    mat2.SetColor("_EmissionColor", Color.black);
                }
                else
                {
                    
                        mat.SetColor("_EmissionColor", Color.green);
                        mat2.SetColor("_EmissionColor", Color.green);
                    
                }
            }
        }
        
    }
}
