/*
 * Spawns enemies at this zone's position, with every route passing through Spawn or the one spawn
 * on player entry. The routes are a one-off instant spawn, repeat spawns on zones that rolled
 * justKeepGoing, timed boss and arena spawns, a swarm countdown started on entry, and one spawn
 * each time RandomMaster.spooky turns positive. Start rolls the zone's behaviour once, with odds
 * weighted by RandomMaster.level. Update checks once a second whether a NavMeshAgent on the zone
 * can path to the player, and nothing spawns while that check fails. Each type helper respects the
 * shared RandomMaster.currentEnemies cap and counts its own enemy.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class EnemySpawnZone : MonoBehaviour
{
    public bool instantSpawn = false;
    /// <summary>
    /// Set by Spawn once the reach check passes, even if the chosen helper then creates nothing
    /// because of its level minimum or the enemy cap, so an instant zone can switch off without
    /// having produced an enemy.
    /// </summary>
    private bool instantlySpawnned = false;
    /// <summary>
    /// Rolled in Start from the level; while true, Update calls Spawn every 40 to 159 seconds until
    /// EndRandomy.activated is set.
    /// </summary>
    public bool justKeepGoing = false;
    private int keepSpawned = 0;
    private float keepGoingTimer;

    /// <summary>
    /// Added at run time only after RandomMaster.reallyReady is true; until then no path check runs
    /// and canReachPlayer keeps its current value.
    /// </summary>
    private NavMeshAgent agent;

    private NavMeshPath path;
    /// <summary>
    /// Gate for every spawn route: Spawn and OnTriggerEnter do nothing while it is false. A partial
    /// or invalid path to the player clears it.
    /// </summary>
    public bool canReachPlayer;
    /// <summary>
    /// Starts at zero, so the first check runs on the first frame.
    /// </summary>
    private float reachCheck;

    private bool eliteSpawn;

    private int elite;
    public bool random;
    /// <summary>
    /// Roll from 0 to 14 made in Start that sets the type flags for the entry spawn; Spawn rerolls
    /// the type on its own.
    /// </summary>
    public int randy;
    public GameObject enemy;
    public GameObject enemy2;
    public GameObject enemy3;
    public GameObject enemy4;
    public GameObject enemy5;
    /// <summary>
    /// After Start or Spawn at most one of these four flags is true, and the enemy is picked from
    /// them in the order heavy, flying, spooky, ghost, then standard.
    /// </summary>
    public bool heavy;
    public bool flying;
    public bool spooky;
    public bool ghost;

    public bool seeIt;
    public GameObject plasma;

    Renderer rend;
    public int health;

    public bool arena;
    /// <summary>
    /// Whole seconds from 0 to 29 rolled in Start; it counts down only on arena zones and is never
    /// reset.
    /// </summary>
    private float arenaTimer;

    private int heavyChance;

    private int spawned;

    public bool swarm;
    private int swarmChance;
    private float swarmTimer;
    /// <summary>
    /// Spawns left in the swarm; set once in Start and counted down by Update after OnTriggerEnter
    /// sets swarming.
    /// </summary>
    private int swarmNumber;

    private bool swarming;

    /// <summary>
    /// Set after the single entry spawn so that later entries spawn nothing.
    /// </summary>
    private bool done;
    public bool bossActive;
    public bool boss;
    /// <summary>
    /// Boss spawning runs only while bossActive is true and this is above zero; this class only
    /// clears bossActive in Start and never changes bossTimer.
    /// </summary>
    public float bossTimer;
    /// <summary>
    /// Seconds until the next boss spawn: 0 to 2 for the first, then 2 to 10 after each.
    /// </summary>
    private float bossSpawner;

    private int ghostChance;
    /// <summary>
    /// Passed as Enemy.ghost to every enemy this zone creates; separate from the ghost type flag.
    /// </summary>
    private bool spawnGhosts;

    private int spookySpawner;
    /// <summary>
    /// Latches so a zone that rolled spookySpawner 0 spawns once per period of RandomMaster.spooky
    /// above zero, and rearms when the value drops to zero or below.
    /// </summary>
    private bool spookySpawned;

    /// <summary>
    /// Looked up by the Player tag when left unassigned, here and again in Update if it becomes
    /// null.
    /// </summary>
    public Transform player;

    // Start is called before the first frame update
    void Start()
    {
        elite = Random.Range(0, 2);
        spookySpawner = Random.Range(0, 2);
        if(player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player").transform;
        }
        keepSpawned = 0;
        // A lower value makes repeat spawning likelier: at level 5 the result runs from -5 to 9
        // and is zero or less for 6 of 15 rolls, and from level 14 up it always is.
        int chance = Random.Range(0, 15) - RandomMaster.level;
        
        if(chance <= 0)
        {
            justKeepGoing = true;
        }else
        {
            justKeepGoing = false;
        }
        // spawnGhosts holds with odds of level in 50, for example 10 in 50 at level 10, and for
        // every roll from level 50 up.
        ghostChance = Random.Range(0, 50);

        if(ghostChance < RandomMaster.level)
        {
            spawnGhosts = true;
        }else
        {
            spawnGhosts = false;
        }

        bossActive = false;
        bossSpawner = Random.Range(0.0f, 2.0f);

        rend = GetComponent<Renderer>();
        arenaTimer = Random.Range(0, 30);

        spawned = 0;

        // The roll maps 0 and 1 to heavy, 2 to 4 to flying, 5 to spooky, 6 and 7 to ghost and 8 to
        // 14 to standard, so 7 of 15 zones start as standard.
        randy = Random.Range(0, 15);

        if(randy == 0 || randy == 1)
        {
            heavy = true;
            flying = false;
            spooky = false;
            ghost = false;
        }
        if(randy == 2 || randy ==3 || randy ==4)
        {
            heavy = false;
            flying = true;
            spooky = false;
            ghost = false;
        }
        if(randy == 5)
        {
            heavy = false;
            flying = false;
            spooky = true;
            ghost = false;
        }
        if(randy == 6 || randy == 7)
        {
            heavy = false;
            flying = false;
            spooky = false;
            ghost = true;
        }
        if(randy > 7)
        {
            flying = false;
            heavy = false;
            spooky = false;
            ghost = false;
        }

        // One zone in ten becomes a swarm zone; at level 5 it gets 1 to 4 spawns, because the
        // upper bound is exclusive.
        swarmChance = Random.Range(0, 10);

        if(swarmChance == 0)
        {
            swarm = true;
            swarmNumber = Random.Range(1, RandomMaster.level);
        }else
        {
            swarmNumber = 0;
            swarm = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(spookySpawner == 0)
        {
            if(RandomMaster.spooky > 0.0f)
            {
                
                if(!spookySpawned)
                {
                    Spawn();
                    spookySpawned = true;
                }
                
            }else
            {
                spookySpawned = false;
            }
        }
        
        // Until canReachPlayer is true, Spawn does nothing and instantlySpawnned stays false, so
        // the zone tries again each frame and switches off only once it has spawned.
        if(instantSpawn == true && instantlySpawnned == false)
        {
            Spawn();
            if(instantlySpawnned == true)
            {
                gameObject.SetActive(false);
            }
        }

        // Runs once a second; the player counts as reachable only when the path status is
        // PathComplete.
        reachCheck -= Time.deltaTime;
        if(reachCheck <= 0.0f)
        {
            reachCheck = 1.0f;
        
            
            if (agent != null)
            {
                if(player != null)
                {
                    path = new NavMeshPath();
                    agent.CalculatePath(player.position, path);

                    if(path.status == NavMeshPathStatus.PathComplete)
                    {
                        canReachPlayer = true;
                    }else
                    {
                        canReachPlayer = false;
                    }
                }else
                {
                    // With no player found, this round's check is skipped and canReachPlayer keeps
                    // its old value.
                    player = GameObject.FindGameObjectWithTag("Player").transform;
                }

            }else if(RandomMaster.reallyReady == true)
            {
                // The path check then first runs a second later, because reachCheck was already
                // reset above.
                agent = gameObject.AddComponent<NavMeshAgent>();
            }
        }

        if(justKeepGoing == true && EndRandomy.activated == false)
        {
            // The timer starts at zero, so the first call comes on the first frame, usually before
            // any agent exists; the timer is reset whether or not Spawn passes the reach check, so
            // a missed spawn waits the full 40 to 159 seconds.
            keepGoingTimer -= Time.deltaTime;
            if(keepGoingTimer <= 0.0f)
            {
                keepGoingTimer = Random.Range(40, 160);
                keepSpawned += 1;
                Spawn();
            }
        }

        if(boss == true)
        {
            // Clearing swarm every frame stops OnTriggerEnter from starting a swarm on a boss
            // zone.
            swarm = false;
            if(bossActive == true && bossTimer > 0)
            {
                bossSpawner -= Time.deltaTime;
                if(bossSpawner <= 0.0f)
                {
                    bossSpawner = Random.Range(2.0f, 10.0f);
                    Spawn();
                }
            }
        }

        if(swarming == true && swarmNumber > 0)
        {
            swarmTimer -= Time.deltaTime;
            if(swarmTimer <= 0.0f)
            {
                // On difficulty 1 each spawn uses up two, so a swarm of 3 runs 3, 1, -1 and gives
                // two spawns instead of three; the count drops even when Spawn creates nothing,
                // and swarmTimer starts at zero, so the first spawn follows entry at once.
                if(Difficulty.dif == 1)
                {
                    swarmNumber -= 2;
                }else
                {
                    swarmNumber -= 1;
                }
                
                swarmTimer = Random.Range(0.5f, 2.0f);
                Spawn();
            }
        }

        // Hides the zone's own renderer every frame.
        rend.enabled = false;
        if(arena == true)
        {
            seeIt = true;
            arenaTimer -= Time.deltaTime;
            // Because arenaTimer is never reset, once it reaches zero Spawn is tried every frame,
            // held back only by canReachPlayer and the enemy cap.
            if(arenaTimer <= 0)
            {
                Spawn();                
            }
        }
    }

    /// <summary>
    /// Rerolls the enemy type on every call, overwriting the flags from Start, then hands off to
    /// one type helper.
    /// </summary>
    public void Spawn()
    {
        if(canReachPlayer == true)
        {
            // Below level 10 the roll runs from 0 to 24 and 19 of 25 results fall to standard;
            // from level 10 it runs from 0 to 9, leaving 4 in 10 standard and 2 in 10 each for
            // heavy and flying.
            if (RandomMaster.level < 10)
            { 
                heavyChance = Random.Range(0, 25);
            }else
            {
                heavyChance = Random.Range(0, 10);
            }

            if(heavyChance == 0 || heavyChance == 1)
            {
                heavy = true;
                flying = false;
                spooky = false;
                ghost = false;
            }else if(heavyChance == 2 || heavyChance == 3)
            {
                heavy = false;
                flying = true;
                spooky = false;
                ghost = false;
            }
            else if(heavyChance == 4)
            {
                heavy = false;
                flying = false;
                spooky = true;
                ghost = false;
            }
            else if(heavyChance == 5)
            {
                heavy = false;
                flying = false;
                spooky = false;
                ghost = true;
            }
            else
            {
                heavy = false;
                flying = false;
                spooky = false;
                ghost = false;
            }

            instantlySpawnned = true;
            if (heavy == true)
            {
                ArmouredBoi();
            }
            else if(flying == true)
            {
                FlyingBoi();
            }
            else if(spooky)
            {
                SpookyBoi();
            }
            else if(ghost == true)
            {
                HotBoi();
            }
            else
            {
                StandardBoi();
            }
        }
    }
    /// <summary>
    /// On Player entry while reachable, this starts a pending swarm and, on non-boss zones, makes
    /// one spawn of the type held in the flags, which may come from Start's roll or from the last
    /// Spawn.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            if(canReachPlayer == true)
            {
                if(swarm == true && swarming == false)
                {
                    swarming = true;
                }
                if (boss == false)
                {
                    if (done == false)
                    {
                        // Until RandomMaster.startTime drops below zero, done stays false, so a
                        // later entry can still make the spawn; this route never sets
                        // instantlySpawnned.
                        if (RandomMaster.startTime < 0)
                        {
                            if (heavy == false)
                            {
                                if (flying == false)
                                {
                                    if (spooky == false)
                                    {
                                        if (ghost == false)
                                        {
                                            StandardBoi();
                                        }else
                                        {
                                            HotBoi();
                                        }
                                    }
                                    else
                                    {
                                        SpookyBoi();
                                    }
                                }
                                else
                                {
                                    FlyingBoi();
                                }
                            }
                            else
                            {
                                ArmouredBoi();
                            }

                            done = true;
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Each helper checks RandomMaster.currentEnemies against enemyLimit, counts the new enemy,
    /// creates the plasma effect and the prefab at the zone, then sets the Enemy stats from the
    /// level and Difficulty.dif; for standard enemies health equals the level and acc falls from
    /// 4.5 at level 1 to 0 at level 10.
    /// </summary>
    public void StandardBoi()
    { 
        if(RandomMaster.currentEnemies < RandomMaster.enemyLimit)
        {
            RandomMaster.currentEnemies += 1;
            Instantiate(plasma, this.transform.position, Quaternion.identity);
            GameObject enemys = Instantiate(enemy, this.transform.position, this.transform.rotation);
            enemys.GetComponent<Enemy>().maxHealth = RandomMaster.level;
            enemys.GetComponent<Enemy>().acc = 5 - (RandomMaster.level * 0.5f);
            enemys.GetComponent<Enemy>().ghost = spawnGhosts;
            enemys.GetComponent<Enemy>().objective = false;
            enemys.GetComponent<Enemy>().range = 18 + Difficulty.dif;
            enemys.GetComponent<Enemy>().distance = 8;
            enemys.GetComponent<Enemy>().rateMin = 1;
            enemys.GetComponent<Enemy>().rate = 3;
            enemys.GetComponent<Enemy>().speed = 3 + Difficulty.dif;
            enemys.GetComponent<Enemy>().arena = false;
        }
    }
    /// <summary>
    /// Needs level 2 or more and otherwise creates nothing; health is level / 2 in integer
    /// division, so level 3 gives 1.
    /// </summary>
    public void FlyingBoi()
    {
        if(RandomMaster.level > 1)
        {
            if (RandomMaster.currentEnemies < RandomMaster.enemyLimit)
            {
                RandomMaster.currentEnemies += 1;
                Instantiate(plasma, transform.position, Quaternion.identity);
                GameObject enemys = Instantiate(enemy3, this.transform.position, this.transform.rotation);

                enemys.GetComponent<Enemy>().maxHealth = RandomMaster.level / 2;
                enemys.GetComponent<Enemy>().acc = 1;
                enemys.GetComponent<Enemy>().ghost = spawnGhosts;
                enemys.GetComponent<Enemy>().objective = false;
                enemys.GetComponent<Enemy>().range = 14 + Difficulty.dif;
                enemys.GetComponent<Enemy>().distance = 6;
                enemys.GetComponent<Enemy>().rateMin = 1;
                enemys.GetComponent<Enemy>().rate = 2;
                enemys.GetComponent<Enemy>().speed = 8 + Difficulty.dif;
                enemys.GetComponent<Enemy>().arena = false;
            }
        }
    }
    /// <summary>
    /// Has no level minimum; health is double the level and acc is 7 minus half the level.
    /// </summary>
    public void ArmouredBoi()
    {
        if (RandomMaster.currentEnemies < RandomMaster.enemyLimit)
        {
            RandomMaster.currentEnemies += 1;
            Instantiate(plasma, transform.position, Quaternion.identity);
            GameObject enemys = Instantiate(enemy2, this.transform.position, this.transform.rotation);
            enemys.GetComponent<Enemy>().maxHealth = RandomMaster.level * 2;
            enemys.GetComponent<Enemy>().acc = 7 - (RandomMaster.level * 0.5f);
            enemys.GetComponent<Enemy>().objective = false;
            enemys.GetComponent<Enemy>().ghost = spawnGhosts;
            enemys.GetComponent<Enemy>().range = 30 + Difficulty.dif;
            enemys.GetComponent<Enemy>().distance = 6;
            enemys.GetComponent<Enemy>().rateMin = 1;
            enemys.GetComponent<Enemy>().rate = 2;
            enemys.GetComponent<Enemy>().speed = 1 + Difficulty.dif;
            enemys.GetComponent<Enemy>().arena = false;
        }
    }
    /// <summary>
    /// Needs level 4 or more and otherwise creates nothing; health is triple the level.
    /// </summary>
    public void SpookyBoi()
    {
        if (RandomMaster.level > 3)
        {
            if (RandomMaster.currentEnemies < RandomMaster.enemyLimit)
            {
                RandomMaster.currentEnemies += 1;
                Instantiate(plasma, transform.position, Quaternion.identity);
                GameObject enemys = Instantiate(enemy4, this.transform.position, this.transform.rotation);
                enemys.GetComponent<Enemy>().maxHealth = RandomMaster.level * 3;
                enemys.GetComponent<Enemy>().acc = 9 - (RandomMaster.level * 0.5f);
                enemys.GetComponent<Enemy>().ghost = spawnGhosts;
                enemys.GetComponent<Enemy>().objective = false;
                enemys.GetComponent<Enemy>().range = 30 + Difficulty.dif;
                enemys.GetComponent<Enemy>().distance = 8;
                enemys.GetComponent<Enemy>().rateMin = 0;
                enemys.GetComponent<Enemy>().rate = 1;
                enemys.GetComponent<Enemy>().speed = 2 + Difficulty.dif;
                enemys.GetComponent<Enemy>().arena = false;
            }
        }
    }
    /// <summary>
    /// Needs level 6 or more and below that falls back to a standard enemy instead of creating
    /// nothing; at level 8, acc is 20 - 4 = 16.
    /// </summary>
    public void HotBoi()
    {
        if(RandomMaster.level > 5)
        {
            if (RandomMaster.currentEnemies < RandomMaster.enemyLimit)
            {
                RandomMaster.currentEnemies += 1;
                Instantiate(plasma, transform.position, Quaternion.identity);
                GameObject enemys = Instantiate(enemy5, this.transform.position, this.transform.rotation);
                enemys.GetComponent<Enemy>().maxHealth = RandomMaster.level * 2;
                enemys.GetComponent<Enemy>().acc = 20 - (RandomMaster.level * 0.5f);
                enemys.GetComponent<Enemy>().ghost = spawnGhosts;
                enemys.GetComponent<Enemy>().objective = false;
                enemys.GetComponent<Enemy>().range = 30 + Difficulty.dif;
                enemys.GetComponent<Enemy>().distance = 10;
                enemys.GetComponent<Enemy>().rateMin = 2;
                enemys.GetComponent<Enemy>().rate = 6;
                enemys.GetComponent<Enemy>().speed = 3 + Difficulty.dif;
                enemys.GetComponent<Enemy>().arena = false;
            }
        }else
        {
            StandardBoi();
        }
    }
}
