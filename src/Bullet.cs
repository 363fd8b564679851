/*
 * Fires a projectile whose damage, homing and bounce count are rolled once in Start from static
 * values held by other classes, then moves it forward every frame until it hits something or ten
 * seconds pass. Homing bullets call FindClosestEnemy each frame and turn gradually toward the
 * returned target, while others fly straight. OnTriggerEnter spawns hit effects and either spins
 * the bullet to a random heading while bounces remain or destroys it. The static floorDamage is
 * shared by every bullet.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bullet : MonoBehaviour
{

    public float accurate;
    public GameObject hit;
    public bool explosive;
    public GameObject bullet;
    private Renderer rend;
    private Material mat;

    public GameObject explosion;
    public int damage;
    int tempDamage;
    /// <summary>
    /// Static, so one value is shared by every bullet; any bullet's Start zeroes it for all when no
    /// RobotMakerPan slot is 4.
    /// </summary>
    public static int floorDamage;

    public bool turret;

    public bool friend;
    public int friendDamage;

    public bool crit;
    public bool stun;

    public Light light;

    private Rigidbody rb;

    private int speed;

    /// <summary>
    /// Remaining hits the bullet survives; each wall or target hit that finds it above zero spends
    /// one and redirects instead of destroying.
    /// </summary>
    int bounces;

    void Start () {

        // Integer roll from 0 to 100 inclusive; with Perks.homingBullet at 25, rolls 0 to 24 make
        // the bullet homing, so the perk acts as a percent chance over 101 outcomes.
        homingChance = Random.Range(0, 101);

        // The int overload excludes the upper bound, so adding one lets the roll reach
        // Perks.bounces itself: with 2 the bullet gets 0, 1 or 2 bounces.
        bounces = Random.Range(0, Perks.bounces + 1);

        timer = 10;
        rb = GetComponent<Rigidbody>();

        rend = bullet.GetComponent<Renderer>();
        // Reading Renderer.material gives this bullet its own material copy, so the emission tints
        // set in Update don't recolor other bullets.
        mat = rend.material;

        if (homingChance < Perks.homingBullet)
        {
            homing = true;
        }
        else
        {
            homing = false;
        }

        // When any slot is 4, floorDamage keeps its current value; otherwise it is cleared before
        // being added into tempDamage below.
        if(RobotMakerPan.t1 == 4 || RobotMakerPan.t2 == 4 || RobotMakerPan.t3 == 4)
        {

        }
        else
        {
            floorDamage = 0;
        }



        // Player bullets sum weapon, perk, upgrade and floor damage, plus Perks.headCurrent while
        // the head bonus timer runs; turret bullets use only Perks.turDam; friend bullets start
        // from friendDamage.
        if (friend == false)
        {
            if(turret == false)
            {
                if (Perks.headBonusTime > 0)
                {
                    tempDamage = Armoury.damage + Perks.damage + UpgradePan.damage + Perks.headCurrent + floorDamage;
                }
                else
                {
                    tempDamage = Armoury.damage + Perks.damage + UpgradePan.damage + floorDamage;
                }
            }
            else
            {
                tempDamage = Perks.turDam;
            }
        }
        else
        {
            tempDamage = friendDamage + Perks.damage + floorDamage;
        }

        // With tempDamage 10: bonus 1 active gives 20, or 40 on a crit; any other bonus, or no
        // bonus timer, gives 10, or 20 on a crit.
        if (BonusCont.timer > 0)
        {
            if(BonusCont.bonus == 1)
            {
                if (crit == false)
                {
                    damage = tempDamage * 2;
                }
                else
                {
                    damage = tempDamage * 4;
                }
            }
            else
            {
                if (crit == false)
                {
                    damage = tempDamage * 1;
                }
                else
                {
                    damage = tempDamage * 2;
                }
            }
        }
        else
        {
            if (crit == false)
            {
                damage = tempDamage * 1;
            }
            else
            {
                damage = tempDamage * 2;
            }
        }

        // Spread grows with gun heat for every gun except 5, which uses the full Armoury.acc; with
        // acc 10 and heat 50 the spread is 5.
        if(Armoury.gun != 5)
        {
            accurate = Armoury.acc * Gun.heat / 100;
        }
        else
        {
            accurate = Armoury.acc;
        }

        if(turret == false)
        {
            // Each axis gets an independent tilt in degrees within plus or minus accurate.
            Vector3 rotate = new Vector3(Random.Range(accurate * -1, accurate), Random.Range(accurate * -1, accurate), Random.Range(accurate * -1, accurate));

            transform.Rotate(rotate);



            if(Armoury.gun == 2)
            {
                gameObject.transform.localScale = Vector3.one * 0.5f;

                light.intensity = 5;
            } else if (Armoury.gun == 5 || Armoury.gun == 3)
            {
                gameObject.transform.localScale = Vector3.one * 0.15f;

                light.intensity = 1;
            }
            else
            {
                gameObject.transform.localScale = Vector3.one * 0.25f;

                light.intensity = 2;
            }
        }
        else
        {
            gameObject.transform.localScale = Vector3.one * 0.25f;
            // Turret spread is fixed; the int overload yields whole degrees from -6 to 5 on each
            // axis.
            Vector3 rotate = new Vector3(Random.Range(-6, 6), Random.Range(-6, 6), Random.Range(-6, 6));

            transform.Rotate(rotate);
        }
        
    }
    float timer;
    int homingChance;
    Transform target;
    bool homing;

    // Update is called once per frame
    void Update () {

        // Homing bullets move only here, at 60 units per second during slow motion and 20
        // otherwise, since the straight-line moves below skip them.
        if(homing == true)
        {

            // Turn rate in radians per second, re-rolled between 0.2 and 1 every frame, so homing
            // paths wobble rather than lock on.
            float step = Random.Range(.2f, 1f) * Time.deltaTime;
            FindClosestEnemy();
            if (SlowMo.slowJuice > 0)
            {
                speed = 60;
                transform.Translate(Vector3.forward * Time.deltaTime * speed);
            }
            else
            {
                speed = 20;
                transform.Translate(Vector3.forward * Time.deltaTime * speed);
            }
            // Target stays null until an enemy is found, leaving the bullet flying straight; with
            // maxMagnitudeDelta 0 RotateTowards changes only direction.
            if (target != null)
            {
                var targetDir = target.position - transform.position;

                // Rotate the forward vector towards the target direction by one step
                Vector3 newDir = Vector3.RotateTowards(transform.forward, targetDir, step, 0.0f);

                transform.rotation = Quaternion.LookRotation(newDir);

            }
        }

        timer-= Time.deltaTime;
        if(timer <= 0)
        {
            Destroy(gameObject);
        }

        if(turret == false)
        {
            if(explosive == true)
            {
                light.color = Color.red;

                mat.SetColor("_EmissionColor", Color.red);
            }
            else
            {
                if (homing == false)
                {
                    mat.SetColor("_EmissionColor", Color.yellow);

                    light.color = Color.yellow;
                }
                else
                {
                    light.color = Color.magenta;
                    mat.SetColor("_EmissionColor", Color.magenta);
                }
            }

            // Player bullets fly at 150 units per second while slow-motion juice remains and 65
            // otherwise, faster than turret rounds at 35.
            if(homing == false)
            {
                if (SlowMo.slowJuice > 0)
                {
                    speed = 150;
                    transform.Translate(Vector3.forward * Time.deltaTime * speed);
                }
                else
                {
                    speed = 65;
                    transform.Translate(Vector3.forward * Time.deltaTime * speed);
                }
            }

            
        }
        else 
        {
            speed = 35;
            // Homing turret bullets already moved above.
            if (homing == false)
            {
                transform.Translate(Vector3.forward * Time.deltaTime * speed);
            }

            if (explosive == true)
            {
                light.color = Color.red;

                mat.SetColor("_EmissionColor", Color.red);
            }
            else
            {
                mat.SetColor("_EmissionColor", Color.cyan);

                light.color = Color.cyan;
            }
        }
        
	}

    /// <summary>
    /// Sets target to the nearest "Enemy" by squared distance and returns it.
    /// </summary>
    public GameObject FindClosestEnemy()
    {
        GameObject[] gos;
        gos = GameObject.FindGameObjectsWithTag("Enemy");
        GameObject closest = null;
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;
        // With no tagged enemies the loop never runs and null is returned, but target keeps
        // whatever transform it last held.
        foreach (GameObject go in gos)
        {
            Vector3 diff = go.transform.position - position;
            float curDistance = diff.sqrMagnitude;
            if (curDistance < distance)
            {
                closest = go;
                target = go.transform;
                distance = curDistance;
            }
        }
        return closest;
    }

    public void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Wall")
        {
            if(explosive == true)
            {
                GameObject BloodPunch = Instantiate(explosion, transform.position, transform.rotation);

            }

            GameObject BloodPunch2 = Instantiate(hit, transform.position, transform.rotation);

            // A bounce picks a random new heading, whole degrees 0 to 359 on each axis, rather
            // than a reflection off the surface.
            if(bounces > 0)
            {
                Vector3 bounce = new Vector3(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360));
                transform.Rotate(bounce);
                --bounces;
            }
            else
            {
                Destroy(gameObject);
            }
            
        }
        if(other.gameObject.tag == "Enemy" || other.gameObject.tag == "Head" || other.gameObject.tag == "Escort")
        {
            if (explosive == true)
            {
                GameObject BloodPunch = Instantiate(explosion, transform.position, transform.rotation);

            }

            GameObject BloodPunch2 = Instantiate(hit, transform.position, transform.rotation);
            if (bounces > 0)
            {
                Vector3 bounce = new Vector3(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360));
                transform.Rotate(bounce);
                --bounces;
            }
            else
            {
                Destroy(gameObject);
            }
        }

        // Escort hits also pass through the block above for effects and bouncing, and take 1 to 4
        // health, since the int upper bound is excluded.
        if(other.gameObject.tag == "Escort")
        {
            Objectives.escortHealth -= Random.Range(1, 5);
        }
    }
}
