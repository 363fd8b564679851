using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// An enemy's stats, set by the spawn zone right after it is created: health, accuracy, attack
/// range and distance, fire rate range and speed, plus its ghost, objective, arena and headless
/// flags. It chases the player, shoots while the player is in range, takes bullet and explosion
/// damage, can be stunned and set burning, and pays out the kill rewards when it dies.
/// </summary>
public class Enemy : MonoBehaviour
{
    public float maxHealth;
    public float health;
    public float acc;
    public float range;
    public float distance;
    public float rateMin;
    public float rate;
    public float speed;
    public bool ghost;
    public bool objective;
    public bool arena;
    public bool headless;

    public GameObject bullet;
    public Transform muzzle;
    public GameObject[] drops = new GameObject[0];

    private NavMeshAgent agent;
    private LaserGun laser;
    private GameObject player;
    private float fireTimer;
    private float stunTimer;
    private float burnTimer;

    // Start is called before the first frame update
    void Start()
    {
        // Floor cards 6 and 7 double or halve every enemy's health.
        if (NextLevelCont.extraSelect == 6)
        {
            maxHealth = maxHealth * 2;
        }
        else if (NextLevelCont.extraSelect == 7)
        {
            maxHealth = maxHealth / 2;
        }
        health = maxHealth;

        agent = GetComponent<NavMeshAgent>();
        laser = GetComponentInChildren<LaserGun>();
        player = GameObject.FindGameObjectWithTag("Player");
        fireTimer = Random.Range(rateMin, rate);
    }

    // Update is called once per frame
    void Update()
    {
        // Burning goes on while stunned, at Perks.burnDamage a second.
        if (burnTimer > 0)
        {
            burnTimer -= Time.deltaTime;
            health -= Perks.burnDamage * Time.deltaTime;
        }

        if (health <= 0)
        {
            Die();
            return;
        }

        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }

        if (stunTimer > 0)
        {
            stunTimer -= Time.deltaTime;
            if (agent != null)
            {
                agent.isStopped = true;
            }
            return;
        }

        if (player == null)
        {
            return;
        }

        if (agent != null)
        {
            agent.isStopped = false;
            agent.speed = speed;
            agent.stoppingDistance = distance;
            agent.SetDestination(player.transform.position);
        }

        fireTimer -= Time.deltaTime;
        if (Vector3.Distance(transform.position, player.transform.position) <= range)
        {
            muzzle.LookAt(player.transform);
            if (fireTimer <= 0)
            {
                fireTimer = Random.Range(rateMin, rate);
                // A laser or flame enemy fires its LaserGun for a one second burst instead of a
                // bullet.
                if (laser != null)
                {
                    laser.fire = 1;
                }
                else
                {
                    GameObject shot = Instantiate(bullet, muzzle.position, muzzle.rotation);
                    shot.GetComponent<EnemyBullet>().acc = acc;
                }
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Bullet")
        {
            Bullet hit = other.GetComponent<Bullet>();
            health -= hit.damage;
            CanvasCont.hitMarkTimer = 0.1f;
            if (hit.stun)
            {
                stunTimer = Perks.stunTime;
            }
            if (Perks.burning > 0)
            {
                burnTimer = Perks.expodeBurn;
            }
        }
        if (other.tag == "Explosion")
        {
            health -= other.GetComponent<ExplosionEffect>().damage;
            burnTimer = Perks.expodeBurn;
        }
    }

    /// <summary>
    /// Runs once, from the Update where health is at 0 or below; the object goes at the end of
    /// that frame.
    /// </summary>
    void Die()
    {
        Destroy(gameObject);
        StatPanel.kills += 1;
        CanvasCont.multi = CanvasCont.multi + 1 + Perks.multi;
        CanvasCont.score = CanvasCont.score + Mathf.RoundToInt(maxHealth) * CanvasCont.multi;
        Gun.ammo += Perks.ammo;
        CanvasCont.hp += Perks.leech;
        // grenadeDrop is a percent chance: 0..99 below it drops one.
        if (Random.Range(0, 100) < Perks.grenadeDrop)
        {
            Gun.grenades += 1;
        }
        if (SlowMo.slowJuice > 0)
        {
            CanvasCont.focusKills += 1;
        }
        if (objective)
        {
            RandomMaster.enemyObjective -= 1;
        }
        foreach (GameObject drop in drops)
        {
            Instantiate(drop, transform.position, Quaternion.identity);
        }

        bool guardian = GetComponent<EnemyFCont>() != null;
        if (guardian)
        {
            MenuTest.guardians += 1;
        }
        else
        {
            // Only the spawn zones count enemies in; the guardians' spawner does not.
            RandomMaster.currentEnemies -= 1;
            MenuTest.enemies += 1;
        }

        if (CurrentMission.active)
        {
            if (CurrentMission.target == 4)
            {
                CurrentMission.current += 1;
            }
            if (guardian && CurrentMission.target == 2)
            {
                CurrentMission.current += 1;
            }
            if (guardian && CurrentMission.target == 8 && RandomMaster.level == CurrentMission.floorGoal)
            {
                CurrentMission.current += 1;
            }
        }

        // The single-run records are kept as soon as they are beaten.
        if (MenuTest.enemies > StatPanel.elimEnem)
        {
            StatPanel.elimEnem = MenuTest.enemies;
            PlayerPrefs.SetInt("elimEnem", StatPanel.elimEnem);
        }
        if (MenuTest.guardians > StatPanel.elimGuards)
        {
            StatPanel.elimGuards = MenuTest.guardians;
            PlayerPrefs.SetInt("elimGuard", StatPanel.elimGuards);
        }
        PlayerPrefs.Save();
    }
}
