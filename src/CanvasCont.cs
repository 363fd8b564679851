/*
 * Drives the in-game HUD every frame from static fields that other scripts write, such as hp,
 * score, pop-up timers and mission counters, turning each value or countdown into the visibility,
 * text and colour of UI elements. Start resets these statics when the scene starts, because static
 * fields keep their values across scene loads. Along the way Update also applies game rules:
 * shield and health regeneration, oxygen drain and drowning damage, the one-time elite-guard and
 * end-of-mission bonuses, record saving through PlayerPrefs, and the death and win sequences that
 * load the same, next or "rip" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.PostProcessing;

public class CanvasCont : MonoBehaviour
{

    /// <summary>
    /// Chromatic aberration on this profile marks active slow motion, and its vignette marks the
    /// first two seconds after death.
    /// </summary>
    public PostProcessingProfile post;
    /// <summary>
    /// Seconds the miner-attack warning stays visible; Update counts it down.
    /// </summary>
    public static float minerAttackTimer;
    public GameObject minerAttackWarning;
    public static bool terminal;
    /// <summary>
    /// Grows by frame time every frame, and shield refill waits until it reaches 5.
    /// </summary>
    public static float lastHit;
    /// <summary>
    /// Current shield points, refilled toward Perks.shield at 10 per second.
    /// </summary>
    public static float shield;

    /// <summary>
    /// Colour, text and remaining seconds of a short pop-up message; the text clears once the time
    /// runs out.
    /// </summary>
    public static Color quickPopColour;
    public static string quickPop;
    public static float quickPopTime;
    public Text quickPopText;

    public GameObject noPower;
    public GameObject focusReady;
    public Text noAmmo;
    public static float noAmmoTimer;
    public static string noAmmoMessage;
    /// <summary>
    /// Keeps the death sound to a single request per death.
    /// </summary>
    bool died;
    public GameObject headhunt;

    public Slider headTimer;
    public Text headBonus;

    public GameObject underwater;
    public Slider oxy;
    /// <summary>
    /// Oxygen, filled to 100; underwater it drains until it drops below -1, and drowning damage
    /// starts once it is 0 or less.
    /// </summary>
    public float o2;
    /// <summary>
    /// Countdown between drowning hits; it starts at 0, so the first hit lands in the same frame
    /// oxygen runs out.
    /// </summary>
    float waterHurt;
    float o2TankSpeed;
    public static int egg;
    public GameObject eggPic;
    Text eggNum;
    public static float eggTimer;
    public GameObject eggColText;
    public static int focusKills;
    public Text focusText;
    public Text remainingObjective;
    bool eliteComplete;
    /// <summary>
    /// Seconds left to show the elite-guard completion message; reset to 3 while guards remain.
    /// </summary>
    float eliteCompleteReward;
    /// <summary>
    /// Static so the extra PAMP is granted once per completion; cleared again while guards remain
    /// or no elite objective is active.
    /// </summary>
    public static bool rewardGiven;
    public Slider slowMo;
    public static int hp;
    public Text floor;
    public static int keycard;
    public GameObject keycardPic;
    public Text keycards;
    public GameObject eliteGuard;
    public GameObject sniping;
    public Text ammo;
    public Text health;
    public Text winText;
    public Text grens;
    public Slider bossHp;
    public static float enemyFMaxHealth;
    public static float enemyFHealth;
    public static bool enemyF;
    public static int distanceToEnemyF;
    public Text enemyFDistance;
    /// <summary>
    /// Second countdown that starts once the death panel shows; at 0 a life is spent.
    /// </summary>
    float dieTimer;
    public GameObject diePan;
    public GameObject mishEndPan;
    public static float mishEndPanTimer;
    public Text mishEndText;
    /// <summary>
    /// Seconds of the win sequence; below 7, 6, 5 and 4 it reveals the time, PAMP, Crawley and
    /// bonus lines in turn, and at 0 the next scene loads.
    /// </summary>
    public static float winTimer;
    /// <summary>
    /// Stops the mission clock and, once winTimer reaches 0, triggers the next scene.
    /// </summary>
    public bool won;
    public GameObject hitMark;
    public static float hitMarkTimer;
    AudioSource hitAud;

    float time;
    public int publicTime;
    public int publicGoalTime;
    public Text yourTime;
    public Text goalTime;
    public Text pamps;

    /// <summary>
    /// While set, the result lines are blanked and the bonuses are no longer recomputed.
    /// </summary>
    bool dead;

    public GameObject mission;

    float textFlash;
    bool textOn;

    public static int yourPamps;
    public static float pampTextTimer;
    public static int yourCrawley;
    public static float crawleyTextTimer;
    public Text pampText;
    public Text crawleyText;
    public Text crawleyCollectText;
    public Text maxAmmo;


    public Image pan;
    /// <summary>
    /// Picks the flash colour: 1, 2 or 3; any other value keeps the panel's previous colour.
    /// </summary>
    public static int panCol;
    public static float panTime;
    public float flashalpha;
    public static int score;
    public static int multi;
    public static int lives;

    public Text scoreT;
    public Text multiT;
    public Text life;
    public Slider heat;
    public Image heatBar;

    public Text timeBonus;
    public Text pampBonus;
    public Text crawleyBonus;
    /// <summary>
    /// Bonuses previewed from the current score while bonusGiven is 0, then frozen once it is
    /// added.
    /// </summary>
    int timeB;
    int pampB;
    int crawlB;
    /// <summary>
    /// 0 until the end-of-mission bonus has been added to score, then 1.
    /// </summary>
    public static int bonusGiven;
    public Slider shieldSlide;
    /// <summary>
    /// Seconds since hp reached 0; drives the death sequence.
    /// </summary>
    public static float showDie;

    public Text pampCount;
    public Text gold;
    public Text partText;
    public static int golds;
    public static int parts;
    public static int mish;

    public GameObject pampGas;
    public static float gasTime;

    public Slider healthBar;
    public Text q;
    Text hot;

    /// <summary>
    /// Countdown to the next regenerated hit point, reset to 1 each time.
    /// </summary>
    float hpRegen;


    float halfHealth;
    float quartHealth;
    public GameObject damage1;
    public GameObject damage2;
    public static bool carryFuelCell;
    public static float stunned;

    /// <summary>
    /// Lives is set to 1 here, so unless something raises it the first spent life leads to the
    /// "rip" scene.
    /// </summary>
    void Start()
    {
        gasTime = 0;
        shield = Perks.shield;
        terminal = false;
        lives = 1;
        HubStarter.reallyStart = false;
        carryFuelCell = false;
        enemyFHealth = 0;
        // The egg counter and the "Too hot!" label are the Text children of eggPic and the heat
        // slider.
        eggNum = eggPic.GetComponentInChildren<Text>();
        noAmmoTimer = 0;
        o2 = 100;
        died = false;
        bonusGiven = 0;
        yourCrawley = 0;
        dead = false;
        time = 0;
        dieTimer = 1;
        winTimer = 0;
        hitMarkTimer = 0;
        showDie = 0;
        won = false;
        hitAud = GetComponent<AudioSource>();
        mission = GameObject.FindGameObjectWithTag("Mission");
        hot = heat.gameObject.GetComponentInChildren<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        if(minerAttackTimer > 0)
        {
            minerAttackWarning.SetActive(true);
            minerAttackTimer -= Time.deltaTime;
        }
        else
        {
            minerAttackWarning.SetActive(false);
        }
        if(RandomMaster.powerOut <= 0)
        {
            noPower.SetActive(true);
        }
        else
        {
            noPower.SetActive(false);
        }
        // Never reset here, so with no other writer it only grows and the shield stays free to
        // refill.
        lastHit += Time.deltaTime;
        if(mishEndPanTimer > 0)
        {
            mishEndPanTimer -= Time.deltaTime;
            mishEndPan.SetActive(true);
            if (CurrentMission.failed)
            {
                mishEndText.color = Color.red;
                mishEndText.text = "Mission Failed";
            }
            else
            {
                mishEndText.color = Color.green;
                mishEndText.text = "Mission Complete";
            }
        }
        else
        {
            mishEndPan.SetActive(false);
        }
        // The shield bar appears only when perks grant a shield, and its maximum follows that perk
        // value.
        if(Perks.shield > 0)
        {
            shieldSlide.gameObject.SetActive(true);
            shieldSlide.value = shield;
            shieldSlide.maxValue = Perks.shield;
        }
        else
        {
            shieldSlide.gameObject.SetActive(false);
        }
        // Example: a 50-point shield emptied to 0 refills in 5 seconds once lastHit is at least 5.
        if(shield < Perks.shield && lastHit >= 5)
        {
            shield += Time.deltaTime * 10;
        }
        Objectives.escort = false;
        if(quickPopTime > 0)
        {
            quickPopTime -= Time.deltaTime;
            quickPopText.color = quickPopColour;
            quickPopText.text = quickPop;
        }
        else
        {
            quickPopText.text = string.Empty;
        }
        if(stunned > 0)
        {
            stunned -= Time.deltaTime;
            CameraShake.shakeDuration = 0.1f;
            CameraShake.shakeAmount = 0.1f;
        }

        // A positive boss health shows the boss bar and raises enemyF for other scripts.
        if(enemyFHealth > 0)
        {
            enemyF = true;
            bossHp.gameObject.SetActive(true);
            bossHp.maxValue = enemyFMaxHealth;
            bossHp.value = enemyFHealth;
            // The distance line is shown only beyond 50 and blanked when the boss is closer.
            if (distanceToEnemyF > 50)
            {
                enemyFDistance.text = "Distance: " + distanceToEnemyF.ToString();
            }
            else
            {
                enemyFDistance.text = string.Empty;
            }
        }
        else
        {
            enemyF = false;
            bossHp.gameObject.SetActive(false);
        }
        eggPic.SetActive(false);
        if (eggTimer > 0)
        {
            eggColText.SetActive(true);
            eggTimer -= Time.deltaTime;
        }
        else
        {
            eggColText.SetActive(false);
        }
       
        if(noAmmoTimer > 0)
        {
            noAmmoTimer -= Time.deltaTime;
            noAmmo.text = noAmmoMessage.ToString();
        }
        else
        {
            noAmmo.text = string.Empty;
        }

        if(Perks.headBonusTime > 0)
        {
            headhunt.SetActive(true);
        }
        else
        {
            headhunt.SetActive(false);
        }
        headTimer.value = Perks.headBonusTime;
        headTimer.maxValue = 5;
        headBonus.text = "+ " + Perks.headCurrent;
        // Example: Perks.oxygen of 2 gives 5 points per second, so a full tank lasts 20 seconds
        // underwater.
        o2TankSpeed = 10 / Perks.oxygen;
        if (UnderwaterWilson.underwater)
        {
            // Draining stops just below -1, which bounds how far o2 can fall.
            if (o2 > -1)
            {
                o2 -= Time.deltaTime * o2TankSpeed;
            }
            // Example: at level 2 each hit removes 5 hp, one hit every 0.35 seconds while oxygen
            // stays at 0 or below.
            if (o2 <= 0)
            {
                waterHurt -= Time.deltaTime;
                if (waterHurt <= 0)
                {
                    waterHurt = 0.35f;
                    hp -= RandomMaster.level + 3;
                }
            }
        }
        else
        {
            // Refills at 20 per second on the surface, so an empty tank is full again in 5
            // seconds; the bar hides at 100.
            if(o2 < 100)
            {
                o2 += Time.deltaTime * 20;
            }
        }
        if(o2 < 100)
        {
            oxy.gameObject.SetActive(true);
        }
        else
        {
            oxy.gameObject.SetActive(false);
        }
        oxy.maxValue = 100;
        oxy.value = o2;
        underwater.SetActive(UnderwaterWilson.underwater);
        if(focusKills > 0)
        {
            focusText.text = "x" + focusKills.ToString();
        }
        else
        {
            focusText.text = string.Empty;
        }
        // Roughly regenS hit points per second, at most one per frame; with regenS of 2 one point
        // returns every 0.5 seconds, and 0 stops regeneration.
        int regenS = UpgradePan.regen + Perks.regen;
        if(hp > 0)
        {
            hpRegen -= Time.deltaTime * regenS;
            if(hpRegen <= 0)
            {
                hpRegen = 1;
                if(hp < Perks.maxHealth)
                {
                    hp += 1;
                }
            }
        }
        // Example: with a maximum of 100, the first damage overlay shows below 50 hp and is
        // replaced by the second below 25.
        halfHealth = Perks.maxHealth / 2;
        quartHealth = Perks.maxHealth / 4;
        if(hp < halfHealth)
        {
            damage1.SetActive(true);
            if(hp < quartHealth)
            {
                damage2.SetActive(true);
                damage1.SetActive(false);
            }
            else
            {
                damage2.SetActive(false);
            }
        }
        else
        {
            damage1.SetActive(false);
            damage2.SetActive(false);
        }
        if(keycard > 0)
        {
            keycardPic.SetActive(true);
            keycards.text = "x " + keycard.ToString();
        }
        else
        {
            keycardPic.SetActive(false);
            keycards.text = string.Empty;
        }
        // The focus bar's capacity is 10 plus the focus perk.
        slowMo.maxValue = 10 + Perks.focus;
        slowMo.value = SlowMo.slowJuice;
        healthBar.maxValue = Perks.maxHealth;
        healthBar.value = hp;
        if(Ability.abilityTimer >= 30)
        {
            q.text = "Q";
            focusReady.SetActive(true);
        }
        else
        {
            q.text = string.Empty;
            focusReady.SetActive(false);
        }
        // An empty focus meter ends the effect and resets the kill chain, so a streak only counts
        // within one slow-motion spell.
        if(SlowMo.slowJuice <= 0)
        {
            slowMo.gameObject.SetActive(false);
            post.chromaticAberration.enabled = false;
            focusKills = 0;
        }
        else
        {
            slowMo.gameObject.SetActive(true);
            post.chromaticAberration.enabled = true;
            // A new best chain is saved at once under "focusKill".
            if(focusKills > StatPanel.focusKills)
            {
                StatPanel.focusKills = focusKills;
                PlayerPrefs.SetInt("focusKill", StatPanel.focusKills);
                PlayerPrefs.Save();
            }
        }
        pampCount.text = yourPamps.ToString();
        if(gasTime > 0)
        {
            gasTime -= Time.deltaTime;
            pampGas.SetActive(true);
        }
        else
        {
            pampGas.SetActive(false);
        }
        // The floor label is hidden during loads and exits, and shown only when MenuTest.randy is
        // 1, as "Floor: -3" at level 3.
        if (Application.isLoadingLevel || EndRandomy.leaving || DownFloor.activated)
        {
            floor.text = string.Empty;
        }
        else
        {
            if (MenuTest.randy == 1)
            {
                floor.text = "Floor: -" + RandomMaster.level;
            }
            else
            {
                floor.text = string.Empty;
            }
        }
        maxAmmo.text = "/ " + Perks.maxAmmo.ToString();
        gold.text = "£" + golds.ToString();
        partText.text = parts.ToString();
        heat.maxValue = 100;
        heat.value = Gun.heat;
        sniping.SetActive(Gun.sniping);
        if(Gun.over == 1)
        {
            heatBar.color = Color.red;
            hot.text = "Too hot!";
        }
        else
        {
            heatBar.color = Color.cyan;
            hot.text = string.Empty;
        }
        // The heat bar hides when heat is 1 or less.
        if(Gun.heat <= 1)
        {
            heat.gameObject.SetActive(false);
        }
        else
        {
            heat.gameObject.SetActive(true);
        }
        life.text = lives.ToString();
        if(multi > 1)
        {
            multiT.text = "X" + multi.ToString();
        }
        else
        {
            multiT.text = string.Empty;
        }
        scoreT.text = score.ToString();
        // Full-screen tinted flash whose seconds and colour code are set by other scripts.
        if(panTime > 0)
        {
            pan.gameObject.SetActive(true);
            panTime -= Time.deltaTime;
            if(panCol == 1)
            {
                pan.color = new Color(255, 255, 0, 0.2f);
            }
            if(panCol == 2)
            {
                pan.color = new Color(0, 128, 0, 0.2f);
            }
            if(panCol == 3)
            {
                pan.color = new Color(255, 0, 0, 0.3f);
            }
        }
        else
        {
            pan.gameObject.SetActive(false);
        }

        // A negative eliteSpawn marks an active elite-guard objective; the remaining count shows
        // until it reaches 0.
        if(RandomMaster.eliteSpawn < 0)
        { 
            if(RandomMaster.enemyObjective > 0)
            {
                rewardGiven = false;
                eliteCompleteReward = 3;
                eliteComplete = false;
                remainingObjective.text = "Remaining: " + RandomMaster.enemyObjective.ToString();
                eliteGuard.SetActive(true);
            }
            else
            {
                eliteComplete = true;
                eliteGuard.SetActive(false);
            }
            // Once the guards are gone, the message shows for 3 seconds and the reward is granted
            // on the first of those frames.
            if(eliteComplete)
            {
                eliteCompleteReward -= Time.deltaTime;
                if(eliteCompleteReward > 0)
                {
                    remainingObjective.text = "Elite Guards Defeated! +1 Bonus PAMP!";
                    if(!rewardGiven)
                    {
                        StatPanel.eliteGuard++;
                        PlayerPrefs.SetInt("elite", StatPanel.eliteGuard);
                        PlayerPrefs.Save();
                        yourPamps++;
                        rewardGiven = true;
                    }

                }
                else
                {
                    remainingObjective.text = string.Empty;
                }
            }
        }
        else
        {
            rewardGiven = false;
            eliteCompleteReward = 3;
            eliteComplete = false;
            remainingObjective.text = string.Empty;
            eliteGuard.SetActive(false);
        }
        if(pampTextTimer > 0)
        {
            pampText.text = "PAMP Collected!";
            pampTextTimer -= Time.deltaTime;
        }
        else
        {
            pampText.text = string.Empty;
        }
        if(crawleyTextTimer > 0)
        {
            crawleyCollectText.text = "KEYCARD Collected!";
            crawleyTextTimer -= Time.deltaTime;
        }
        else
        {
            crawleyCollectText.text = string.Empty;
        }
        // The mission object is looked up again each frame until found; its stats supply the goal
        // time and collection targets.
        if (mission == null)
        {
            mission = GameObject.FindGameObjectWithTag("Mission");
        }
        else
        {
            publicGoalTime = mission.GetComponent<MissionStats>().goalTime;
        }
        // The clock runs until the win sequence sets won.
        if (!won)
        {
            time += Time.deltaTime;
        }
        publicTime = Mathf.RoundToInt(time);
        if (!dead)
        {
            // textOn flips every 0.5 seconds while alive.
            textFlash -= Time.deltaTime;
            if (textFlash <= 0)
            {
                textOn = !textOn;
                textFlash = 0.5f;
            }
            // Example: with score 1200 and every goal met, the bonuses are 120 for time, 150 for
            // PAMPs and 200 for Crawleys, by integer division.
            if (publicTime < publicGoalTime)
            {
                yourTime.color = Color.green;
                if (bonusGiven == 0)
                {
                    timeB = score / 10;
                }
            }
            else
            {
                yourTime.color = Color.red;
                timeB = 0;
            }
            if (yourPamps >= mission.GetComponent<MissionStats>().pamps)
            {
                pamps.color = Color.green;
                if (bonusGiven == 0)
                {
                    pampB = score / 8;
                }
            }
            else
            {
                pamps.color = Color.red;
                pampB = 0;
            }
            if (yourCrawley >= mission.GetComponent<MissionStats>().crawley)
            {
                crawleyText.color = Color.green;
                if (bonusGiven == 0)
                {
                    crawlB = score / 6;
                }
            }
            else
            {
                crawleyText.color = Color.red;
                crawlB = 0;
            }
            yourTime.text = "Your Time: " + publicTime.ToString() + " seconds";
            pamps.text = "PAMPS collected: " + yourPamps.ToString() + " / " + mission.GetComponent<MissionStats>().pamps.ToString();
            goalTime.text = "Goal Time: " + publicGoalTime.ToString() + " seconds";
            crawleyText.text = "Crawleys Collected: " + yourCrawley.ToString() + " / " + mission.GetComponent<MissionStats>().crawley.ToString();
        }
        else
        {
            pamps.text = string.Empty;
            yourTime.text = string.Empty;
            goalTime.text = string.Empty;
            crawleyText.text = string.Empty;
        }

        ammo.text = Gun.ammo.ToString();
        health.text = hp.ToString() + " / " + Perks.maxHealth.ToString();
        grens.text = Gun.grenades.ToString();

        if (hitMarkTimer > 0)
        {
            hitMarkTimer -= Time.deltaTime;
            // The sound starts once, as the marker appears.
            if (!hitMark.activeSelf)
            {
                hitAud.Play();
            }
            hitMark.SetActive(true);
        }
        else
        {
            hitMark.SetActive(false);
        }

        // Fires after the win countdown has passed 0, loading the scene that follows in the build
        // order.
        if (winTimer <= 0 && won)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
        // Clamps run after regeneration and pickups so neither health nor ammo stays above its
        // perk maximum.
        if (hp > Perks.maxHealth)
        {
            hp = Perks.maxHealth;
        }
        if (Gun.ammo > Perks.maxAmmo)
        {
            Gun.ammo = Perks.maxAmmo;
        }
        // Sets a StatPanel flag once the health maximum reaches 200.
        if (Perks.maxHealth >= 200)
        {
            StatPanel.maxHealth = 1;
        }
        // Death sequence: vignette and death sound for the first 2 seconds, then the death panel,
        // then one more second before a life is spent, about 3 seconds in all.
        if (hp <= 0)
        {
            stunned = 0;
            // mishStated keeps the failure from being counted more than once.
            if (CurrentMission.active && !CurrentMission.complete && !CurrentMission.mishStated)
            {
                CurrentMission.failed = true;

                HubMissionStats.failed++;
                PlayerPrefs.SetInt("failmish", HubMissionStats.failed);
                CurrentMission.mishStated = true;
                PlayerPrefs.Save();
            }
            timeBonus.text = string.Empty;
            pampBonus.text = string.Empty;
            crawleyBonus.text = string.Empty;
            dead = true;
            showDie += Time.deltaTime;
            if (showDie >= 2)
            {
                diePan.SetActive(true);
                winText.text = "You died.";
                dieTimer -= Time.deltaTime;
                post.vignette.enabled = false;
            }
            else if (showDie > 0)
            {
                post.vignette.enabled = true;
                if(!died)
                {
                    AudioPlayer.diePlay = 1;
                    died = true;
                }
            }
            if (dieTimer <= 0)
            {
                lives -= 1;
                if (lives > 0)
                {
                    multi = 1;
                    // LoadScene finishes on a later frame, so the resets below still run before
                    // the reload.
                    SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                    hp = 100;
                    Gun.ammo = 50;
                    Gun.grenades = 4;
                    yourPamps = 0;
                    yourCrawley = 0;
                }
                else
                {
                    SceneManager.LoadScene("rip");
                }
            }
        }
        else if (winTimer > 0)
        {
            dead = false;
            won = true;
            diePan.SetActive(true);
            winText.text = "Mission complete.";
            winTimer -= Time.deltaTime;
            if (winTimer < 7)
            {
                yourTime.gameObject.SetActive(true);
            }
            else
            {
                yourTime.gameObject.SetActive(false);
            }
            if (winTimer < 6)
            {
                pamps.gameObject.SetActive(true);
            }
            else
            {
                pamps.gameObject.SetActive(false);
            }
            if (winTimer < 5)
            {
                crawleyText.gameObject.SetActive(true);
            }
            else
            {
                crawleyText.gameObject.SetActive(false);
            }
            if (winTimer < 4)
            {
                timeBonus.text = "+" + timeB.ToString();
                pampBonus.text = "+" + pampB.ToString();
                crawleyBonus.text = "+" + crawlB.ToString();
                // The bonus is added to score only once, on the first frame below 4 seconds.
                if (bonusGiven == 0)
                {
                    bonusGiven = 1;
                    score += timeB + pampB + crawlB;
                }
            }
            else
            {
                timeBonus.text = string.Empty;
                pampBonus.text = string.Empty;
                crawleyBonus.text = string.Empty;
            }
        }
        else
        {
            diePan.SetActive(false);
        }
    }
}
