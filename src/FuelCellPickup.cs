/*
 * Handles a pickup that glows cyan while intact and red once broken; a broken one raises its
 * sound, goes silent for its last half second, then spawns the explode object and destroys itself.
 * Trigger enter and exit with objects tagged "Player" keep nearPlayer current, and after a
 * one-second start delay Update writes a prompt to the shared Text each frame. Pressing E while
 * near and intact, with the static CanvasCont.carryFuelCell false, sets that flag and
 * Gun.readyDrop before the pickup is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuelCellPickup : MonoBehaviour {

    public Text text;
    public bool nearPlayer;

    private Renderer rend;
    private Material mat;

    public bool broken;
    private float brokenTimer;

    public GameObject explode;

    public ParticleSystem implode;

    private AudioSource aud;

    public Light light;

    /// <summary>
    /// Seconds before any prompt is shown; it starts at 1 and drops by frame time.
    /// </summary>
    private float ready;
	// Use this for initialization
	void Start () {
        ready = 1;
        rend = GetComponent<Renderer>();
        // Renderer.material returns this renderer's own material instance, so the emission colour
        // changes below tint only this pickup.
        mat = rend.material;

        aud = GetComponent<AudioSource>();

        // Countdown in seconds from breaking to exploding; it only runs while broken is true.
        brokenTimer = 5;
        broken = false;

        nearPlayer = false;

        aud.volume = 0;

        implode.enableEmission = false;
    }
	
	// Update is called once per frame
	void Update () {
        ready -= Time.deltaTime;

        if (!broken)
        {
            aud.volume = 0;

            mat.SetColor("_EmissionColor", Color.cyan);
            light.color = Color.cyan;
        }
        else
        {
           
            light.color = Color.red;
            mat.SetColor("_EmissionColor", Color.red);

            brokenTimer -= Time.deltaTime;

            // From 5 down to 0.5 the volume grows by 0.6 per second, and the check stops further
            // growth once it reaches 1.5.
            if(brokenTimer <= 0)
            {
                Instantiate(explode, transform.position, Quaternion.identity);
                Destroy(gameObject);
            }
            else if(brokenTimer > 0.5f)
            {
                if(aud.volume < 1.5f)
                aud.volume += Time.deltaTime * 0.6f;
            }
            else
            {
                aud.volume = 0;
            }
        }


        // Until ready reaches zero every branch below is skipped and the prompt stays empty.
        if (ready <= 0)
        {
            if (nearPlayer)
            {
                // While a cell is already carried the prompt is cleared, so a second cell cannot
                // be taken.
                if (!CanvasCont.carryFuelCell)
                {
                    if (!broken)
                    {
                        text.color = Color.white;
                       
                        text.text = "Pick up (E)";
                        if (Input.GetKeyDown(KeyCode.E))
                        {
                            // Both statics are set before Destroy, so the carried state outlives
                            // this object.
                            Gun.readyDrop = 1;
                            CanvasCont.carryFuelCell = true;

                            
                            Destroy(gameObject);
                        }
                    }
                    
                    else
                    {
                        text.color = Color.red;
                        text.text = "Broken!";

                    }

                }
                else
                {
                    text.text = "";

                }


            }
            else if (broken)
            {
                text.color = Color.red;
                text.text = "Broken!";

            }
            else
            {
                text.text = "";


            }
        }
        else
        {
               text.text = "";

          
            }


       
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            nearPlayer = true;
        }
    }


    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            nearPlayer = false;
        }
    }
}
