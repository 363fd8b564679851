/*
 * Drives a button the player presses with E inside its trigger volume to move objectToHide. Once
 * the level is ready or the hub is open, a one-second countdown records the object's start
 * position and a target 4.5 units along its up axis; from then on it slides toward the target
 * while butOn is set, under a green light, and back toward the start otherwise, with the light
 * blinking red. openSpeed is rolled faster when a RobotMakerPan slot holds 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButPres : MonoBehaviour {

    public bool butOn;

    public Texture on;
    public Texture off;

    private Light light;

    public bool nearPlayer;

    private Renderer rend;

    public GameObject objectToHide;

    public Text text;

    public Vector3 startPos;
    public Vector3 targetPos;

    /// <summary>
    /// Set once, so start and target positions are captured only the first time the countdown
    /// expires.
    /// </summary>
    private bool gotPos;
    private float posCheck;

    private float openSpeed;

    private float lightFlash;
    private bool flashOn;

    // Use this for initialization
    void Start () {
        light = GetComponentInChildren<Light>();

        rend = GetComponent<Renderer>();

        gotPos = false;

        // Seconds to wait after readiness before capturing positions.
        posCheck = 1;

        if(RobotMakerPan.t1 == 2 || RobotMakerPan.t2 == 2 || RobotMakerPan.t3 == 2)
        {
            openSpeed = Random.Range(0.5f, 1.5f);
        }
        else
        {
            openSpeed = Random.Range(0.2f, 0.4f);
        }
	}
	
	// Update is called once per frame
	void Update () {

        if(RandomMaster.reallyReady == true || HubCanvas.hub == true)
        {
            if (objectToHide != null)
            {
                posCheck -= Time.deltaTime;
                if (posCheck <= 0)
                {
                    objectToHide.SetActive(true);
                    if (gotPos == false)
                    {
                        targetPos = objectToHide.transform.position;
                        // Uses the object's own up axis, so a rotated object moves along its tilt.
                        targetPos += objectToHide.transform.up * 4.5f;

                        startPos = objectToHide.transform.position;

                        gotPos = true;
                    }
                }
            }
        }

        if (gotPos == true && objectToHide != null)
        {
            if(butOn == true)
            {
                light.intensity = 2;
                light.color = Color.green;

                rend.material.mainTexture = on;

                float step = openSpeed * Time.deltaTime;
                objectToHide.transform.position = Vector3.MoveTowards(objectToHide.transform.position, targetPos, step);
            }
            else
            {
                // lightFlash starts at 0, so the first off frame flips flashOn at once; afterwards
                // the light toggles every half second, a full blink each second.
                lightFlash -= Time.deltaTime;
                if(lightFlash <= 0)
                {
                    lightFlash = 0.5f;
                    flashOn = !flashOn;
                }

                if(flashOn == true)
                {
                    light.intensity = 2;
                }
                else
                {
                    light.intensity = 0;
                }

                light.color = Color.red;

                rend.material.mainTexture = off;

                float step = openSpeed * Time.deltaTime;
                objectToHide.transform.position = Vector3.MoveTowards(objectToHide.transform.position, startPos, step);
            }
        }

        // Runs after the activation above, so ShowGoldenPath.checker decides the object's final
        // visibility each frame.
        if (objectToHide != null)
        {
            if (ShowGoldenPath.checker == 1)
            {
                objectToHide.SetActive(false);
            }
            else
            {
                objectToHide.SetActive(true);
            }
        }

        

        // This is the only place this component sets butOn, and only to true.
        if (Input.GetKeyDown(KeyCode.E) && nearPlayer == true && butOn == false)
        {
            AudioPlayer.interactPlay = 1;
            butOn = true;
        }


        if (nearPlayer == true)
        {
            if (butOn == false)
            {
                text.text = ("Open (E)");
            }
            else
            {
                text.text = string.Empty;
            }
        }
        else
        {
            text.text = string.Empty;
        }
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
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
