/*
 * Raises objectToHide 4.5 units along its own up axis once both left and right are true, at a
 * speed picked from 0.2 to 0.4 per second. After RandomMaster.reallyReady, a one-second posCheck
 * delay passes, then the start and target positions are taken once. Each frame its visibility
 * follows ShowGoldenPath.checker: hidden when it is 1, shown otherwise.
 */
using UnityEngine;

public class FuelDoor : MonoBehaviour {

    public bool left;
    public bool right;

    private bool activated;

    public GameObject objectToHide;


    public Vector3 startPos;
    public Vector3 targetPos;

    bool gotPos;

    float posCheck;

    float openSpeed;
	// Use this for initialization
	void Start () {
        openSpeed = Random.Range(0.2f, 0.4f);
        gotPos = false;
        posCheck = 1;

        left = false;
        right = false;
        activated = false;
	}
	
	// Update is called once per frame
	void Update () {



        if (RandomMaster.reallyReady)
        {
            if (objectToHide != null)
            {

                posCheck -= Time.deltaTime;

                if (posCheck <= 0)
                {
                    objectToHide.SetActive(true);
                    if (!gotPos)
                    {
                        targetPos = objectToHide.transform.position;

                        targetPos += objectToHide.transform.up * 4.5f;

                        startPos = objectToHide.transform.position;
                        gotPos = true;
                    }


                }
            }

        }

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
        // activated latches: once both flags are set, the door keeps moving even if they are
        // cleared later.
        if(left && right)
        {
            activated = true;
        }

        if (activated)
        {

            float step = openSpeed * Time.deltaTime;

            // MoveTowards stops at targetPos; at 0.3 per second the 4.5-unit rise takes 15
            // seconds.
            objectToHide.transform.position = Vector3.MoveTowards(objectToHide.transform.position, targetPos, step);
        }
    }
}
