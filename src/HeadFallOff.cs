/*
 * Detachable enemy head. Start may armour it from level 4 on, with better odds from level 10.
 * While attached it is kinematic. A bullet entering its trigger, unless the head is armoured,
 * marks the parent Enemy headless and unparents it. Update then launches it once, applies any head
 * bonus and destroys it ten seconds later.
 */
using UnityEngine;

public class HeadFallOff : MonoBehaviour
{
    public bool off;
    Rigidbody rb;
    /// <summary>
    /// Latches the one-time launch, so the impulse and bonus apply only on the first frame the head
    /// is off.
    /// </summary>
    bool gone;
    float dest;
    public GameObject sparks;
    public GameObject mySparks;
    public GameObject armour;

    public bool armoured;
    int armourChance;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        dest = 10;

        if (RandomMaster.level > 3)
        {
            if (RandomMaster.level < 10)
            {
                // Integer Range excludes the top value. So 0 to 4 gives a 1 in 5 chance of armour
                // here, and 0 to 1 gives 1 in 2 at level 10 and above.
                armourChance = UnityEngine.Random.Range(0, 5);
            }
            else
            {
                armourChance = UnityEngine.Random.Range(0, 2);
            }

            if (armourChance == 0)
            {
                armoured = true;
            }
            else
            {
                armoured = false;
            }
        }
        else
        {
            armoured = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

        armour.SetActive(armoured);
        rb.useGravity = off;
        rb.isKinematic = !off;

        if(sparks != null)
        {
            sparks.SetActive(off);
        }

        //no spark on the head because ur robot
        mySparks.SetActive(false);

        if(off)
        {
            //add some randomness so theyre not always launched the same way
            if (!gone)
            {
                if(Perks.headBonus > 0)
                {
                    Perks.headBonusTime = 5;

                    Perks.headCurrent = Perks.headCurrent + Perks.headBonus;
                }
              
                rb.AddForce(UnityEngine.Random.onUnitSphere * 5, ForceMode.Impulse);
                gone = true;
            }

            //after a while just delete them
            dest -= Time.deltaTime;

            if(dest <= 0)
            {
                Destroy(this.gameObject);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Bullet" && armoured == false && off == false)
        {
            GetComponentInParent<Enemy>().headless = true;

            // Unparenting comes after the parent lookup above, which could no longer find the
            // Enemy once the head is detached.
            transform.parent = null;
            off = true;
        }
    }
}
