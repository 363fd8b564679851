/*
 * Runs the player's weapon each frame. It sets the selected gun's stats from Armoury and Perks,
 * then handles firing, heat, reload, the laser sight, sniper scope, rocket launcher, grenade
 * throws, fuel cell carrying and a flickering torch. Much of its state is static and shared: ammo,
 * grenades, heat, over, shot and sniping, while forceDrop and readyDrop control when a carried
 * cell is dropped. Carrying a cell blocks switching, aiming and gun fire, but grenades, cooling
 * and the torch still run. Each shot sets reload to 1, which drains at Armoury.rate per second.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class Gun : MonoBehaviour
{
#region animate
    private Animator anim;
    private float currentSpeed;
    private CharacterController charac;
    #endregion

    public GameObject fuelCell;
    public GameObject fuelCellDrop;
    private bool dropCell;

    /// <summary>
    /// True after slot 3 is chosen, which also sets Armoury.gun to 0 so the firing checks skip.
    /// </summary>
    public static bool equipment;
    /// <summary>
    /// A true value is handled on the next Update, which clears it and then calls DropCell.
    /// </summary>
    public static bool forceDrop;
    /// <summary>
    /// Seconds before E may drop a carried cell; it only counts down while a cell is carried.
    /// </summary>
    public static float readyDrop;

    public GameObject rocket;
    public Vector3 aimPos;

#region RedLaser
    public Camera fpsCam;
    private LineRenderer line;
    #endregion

#region Scope
    public Camera scope;
    /// <summary>
    /// Set true by every bullet or rocket shot; in this class it is reset only in Start.
    /// </summary>
    public static bool shot;
    #endregion

    public ParticleSystem stem;
    public ParticleSystem spark;

    /// <summary>
    /// Shared ammo count. A four-bullet shot subtracts four even when fewer remain, and the clamp
    /// in Update then brings it back to zero.
    /// </summary>
    public static int ammo;
    public static int grenades;
    public Transform fireFrom;

    #region fires from
        public Transform fireFrom2;
        public Transform fireFrom3;
    #endregion

    public GameObject bullet;
    public GameObject grenade;

#region torch
    public Light flashLight;
    public bool lightOn;
    private float flashLightFlicker;
    private float flickerToggle;
    private bool flickerOn;
    private int flickers;
    #endregion

#region heat
    AudioSource pamp;
    /// <summary>
    /// Shared heat. Each shot adds the gun's heat minus Perks.heat, and above 99 the gun stays
    /// overheated until heat drains to zero or below.
    /// </summary>
    public static float heat;
    public bool overheat;
    /// <summary>
    /// Set each frame to 1 while overheated and 0 otherwise.
    /// </summary>
    public static int over;

    int explodeChance;
    int randomExplode;

    int randomCrit;
    int critChance;
    int stunChance;
    #endregion

    public List<AudioClip> pamps;
    private int pampSelect;

    public AudioClip shotty;
    public float reload;
    public bool redDot;
    public static bool sniping;

    public ParticleSystem electricShock;

    /// <summary>
    /// Multiplier on each gun's base damage; during a power outage Perks.nocturnal is added to it.
    /// </summary>
    private float extraBaseDamage;

    void Start()
    {
        charac = GetComponentInParent<CharacterController>();
        anim = GetComponent<Animator>();
        flickerOn = true;
        equipment = false;
        shot = false;
        reload = 0f;
        pamp = GetComponent<AudioSource>();
        over = 0;
        line = GetComponent<LineRenderer>();
        redDot = false;
        // Each start selects the primary gun, even if another was held before.
        Armoury.gun = Armoury.primary;
        // The torch gives its first flicker burst of 2 to 5 toggles after 10 to 59 seconds of
        // being on.
        flickers = Random.Range(2, 6);
        flashLightFlicker = Random.Range(10, 60);
    }

    void Update()
    {
        if (charac != null && anim != null)
        {
            currentSpeed = charac.velocity.magnitude;
            // Animation speed follows movement. 10 units per second gives 0.5, and standing still
            // freezes the animation.
            anim.speed = currentSpeed * 0.05f;
        }

        if (RandomMaster.powerOut > 0f)
        {
            extraBaseDamage = Perks.gunDam;
        }
        else
        {
            // With powerOut at zero, gunDam 1 and nocturnal 0.5 would turn gun 1's base 8 into
            // round(12) = 12 damage.
            extraBaseDamage = Perks.gunDam + Perks.nocturnal;
        }

        if (CanvasCont.stunned > 0f)
        {
            electricShock.enableEmission = true;
        }
        else
        {
            electricShock.enableEmission = false;
        }
        if (CanvasCont.carryFuelCell)
        {
            fuelCell.SetActive(true);
            // E drops only once readyDrop has run out and this carry has not already been dropped.
            // dropCell is cleared whenever no cell is carried.
            if (readyDrop <= 0f)
            {
                if (Input.GetKeyDown(KeyCode.E) && CanvasCont.carryFuelCell && !dropCell)
                {
                    DropCell();
                }
            }
            else
            {
                readyDrop -= Time.deltaTime;
            }
        }
        else
        {
            fuelCell.SetActive(false);
            dropCell = false;
        }

        if (forceDrop)
        {
            forceDrop = false;
            DropCell();
        }

        if (RandomMaster.spooky <= 0f)
        {
            // Torch reach is 30 plus perk and upgrade, e.g. torch upgrade 2 adds 6. While
            // RandomMaster.spooky is above zero the range is 0.
            flashLight.range = 30 + Perks.torchRange + (UpgradePan.torch * 3);
        }
        else
        {
            flashLight.range = 0f;
        }

        // The aim point is a fixed 20 units ahead of the camera. Bullets, the laser end and the
        // scope all look at it, so their paths meet at that distance.
        aimPos = fpsCam.transform.position;
        aimPos += fpsCam.transform.forward * 20;

        if (!CanvasCont.carryFuelCell)
        {

            // Slots 1 and 2 switch only when Armoury holds a gun there, with 0 meaning an empty
            // slot.
            if (Input.GetKeyDown(KeyCode.Alpha1) && Armoury.primary != 0)
            {
                equipment = false;
                Armoury.gun = Armoury.primary;
            }
            if (Input.GetKeyDown(KeyCode.Alpha2) && Armoury.secondary != 0)
            {
                equipment = false;
                Armoury.gun = Armoury.secondary;
            }
            if (Input.GetKeyDown(KeyCode.Alpha3))
            {
                equipment = true;
                Armoury.gun = 0;
            }

            // Stats per gun id. Damage is the base times extraBaseDamage, rounded, and rate is the
            // reload drain per second plus Perks.gunRate. Any id outside 1 to 5, such as 0 for
            // equipment, keeps the previous stats.
            if (Armoury.gun == 1)
            {
                Armoury.damage = Mathf.RoundToInt(8 * extraBaseDamage);
                Armoury.rate = 3f + Perks.gunRate;
                Armoury.heat = 12;
                Armoury.crit = 10;
                Armoury.acc = 4f;
            }
            #region sniper
            if (Armoury.gun == 2)
            {

                Armoury.damage = Mathf.RoundToInt(26 * extraBaseDamage);
                Armoury.rate = 1f + Perks.gunRate;
                Armoury.heat = 38;
                Armoury.crit = 30;
                Armoury.acc = 1f;
            }
            #endregion
            if (Armoury.gun == 3)
            {

                Armoury.damage = Mathf.RoundToInt(5 * extraBaseDamage);
                Armoury.rate = 5f + Perks.gunRate;
                Armoury.heat = 7;
                Armoury.crit = 5;
                Armoury.acc = 6f;
            }
            if (Armoury.gun == 4)
            {

                Armoury.damage = Mathf.RoundToInt(16 * extraBaseDamage);
                Armoury.rate = 2f + Perks.gunRate;
                Armoury.heat = 21;
                Armoury.crit = 8;
                Armoury.acc = 2f;
            }
            if (Armoury.gun == 5)
            {

                Armoury.damage = Mathf.RoundToInt(9 * extraBaseDamage);
                Armoury.rate = 1.5f + Perks.gunRate;
                Armoury.heat = 18;
                Armoury.crit = 16;
                Armoury.acc = 5f;
            }
            #region red laser
            // The laser shows only on guns 1, 3 and 5, and only when redDot is set, which follows
            // the right mouse button.
            if (Armoury.gun == 1 || Armoury.gun == 3 || Armoury.gun == 5)
            {
                line.enabled = redDot;
            }
            else
            {
                line.enabled = false;
            }
            line.SetPosition(0, fireFrom.position);
            line.SetPosition(1, aimPos);

            // Both chances are compared against 0 to 100 rolls, so a critChance of 25 makes a crit
            // on rolls 0 to 24.
            explodeChance = Perks.explode + UpgradePan.explosive;
            critChance = Armoury.crit + Perks.crit;
            #endregion


            if (overheat)
            {
                stem.enableEmission = true;
                spark.enableEmission = true;

            }
            else
            {
                stem.enableEmission = false;
                spark.enableEmission = false;
            }

            if (Input.GetMouseButton(1))
            {
                redDot = true;
               
            }
            else
            {
                redDot = false;
            }

            // StatPanel keeps the highest grenade count ever held; PlayerPrefs is written only
            // when that record rises.
            if (grenades > StatPanel.grenades)
            {
                StatPanel.grenades = grenades;
                PlayerPrefs.SetInt("grenade", StatPanel.grenades);
                PlayerPrefs.Save();
            }

            #region rocket launcher
            // Gun 4 fires a rocket on right mouse at the cost of one grenade. Setting heat to 101
            // puts it above the 99 limit, so the check below sets overheat and it must cool fully
            // before firing again.
            if (Armoury.gun == 4)
            {
                if (Input.GetMouseButton(1) && PauseCan.pause == 0)
                {
                    if (!overheat)
                    {
                        if (grenades > 0)
                        {
                            if (reload <= 0f)
                            {
                                shot = true;
                                heat = 101f;
                                CameraShake.shakeDuration = 0.1f;
                                CameraShake.shakeAmount = 0.2f;
                                GameObject rock = Instantiate(rocket, fireFrom.position, fireFrom.rotation);
                                grenades--;
                                reload = 1;
                            }
                        }
                        else
                        {
                            CanvasCont.noAmmoTimer = 0.5f;
                            CanvasCont.noAmmoMessage = "NO GRENADES";
                        }
                    }
                }
            }
            #endregion
            #region sniper scope zoom
            // Only gun 2 zooms. Holding right mouse switches rendering from the main camera to the
            // scope camera, which is turned toward the aim point every frame.
            if (Armoury.gun == 2)
            {
                scope.gameObject.transform.LookAt(aimPos);
                if (redDot)
                {
                    sniping = true;
                    fpsCam.enabled = false;
                    scope.enabled = true;

                }
                else
                {
                    sniping = false;
                    fpsCam.enabled = true;
                    scope.enabled = false;
                }
            }
            else
            {
                sniping = false;
                fpsCam.enabled = true;
                scope.enabled = false;
            }
            #endregion
            // A shot needs a gun selected, left mouse held, no pause, no overheat, ammo above zero
            // and reload run out. Missing ammo or an overheat instead shows a half-second message.
            if (Armoury.gun != 0 && Input.GetMouseButton(0) && PauseCan.pause == 0)
            {

                if (!overheat)
                {
                    if (ammo > 0)
                    {
                        if (reload <= 0f)
                        {
                            shot = true;
                            pampSelect = Random.Range(0, pamps.Count);
                            randomExplode = Random.Range(0, 101);
                            randomCrit = Random.Range(0, 101);
                            stunChance = Random.Range(0, 101);
                            // For example, heat 50 firing gun 2 (38) with Perks.heat 3 reaches 85.
                            // One more such shot passes 99 and overheats.
                            heat = heat + Armoury.heat - Perks.heat;
                            CameraShake.shakeDuration = 0.1f;
                            CameraShake.shakeAmount = 0.1f;
                            // Every gun but 5 fires one bullet with a random clip. Gun 2 plays at
                            // a lower pitch and shakes harder.
                            if (Armoury.gun != 5)
                            {
                                pamp.clip = pamps[pampSelect];
                                if (Armoury.gun != 2)
                                {
                                    pamp.pitch = Random.Range(0.9f, 1.2f);
                                }
                                else
                                {
                                    pamp.pitch = Random.Range(0.5f, 1f);
                                    CameraShake.shakeDuration = 0.1f;
                                    CameraShake.shakeAmount = 0.4f;
                                }
                                pamp.Play();
                                GameObject bull = Instantiate(bullet, fireFrom.position, fireFrom.rotation);
                                bull.gameObject.transform.LookAt(aimPos);
                                bull.GetComponent<Bullet>().turret = false;
                                // The explosive, crit and stun flags each come from the single
                                // roll taken for this shot.
                                if (randomExplode < explodeChance)
                                {

                                    bull.GetComponent<Bullet>().explosive = true;
                                }
                                else
                                {

                                    bull.GetComponent<Bullet>().explosive = false;
                                }
                                if (randomCrit < critChance)
                                {
                                    bull.GetComponent<Bullet>().crit = true;
                                }
                                else
                                {
                                    bull.GetComponent<Bullet>().crit = false;
                                }
                                if (stunChance < Perks.stunChance)
                                {
                                    bull.GetComponent<Bullet>().stun = true;
                                }
                                else
                                {
                                    bull.GetComponent<Bullet>().stun = false;
                                }
                            }
                            #region shotgun
                            else
                            {
                                // Gun 5 spawns four bullets at the same point aimed at the same
                                // spot, sharing one explosive and one crit roll. Stun is not
                                // assigned to them here.
                                CameraShake.shakeDuration = 0.1f;
                                CameraShake.shakeAmount = 0.3f;
                                pamp.clip = shotty;
                                pamp.pitch = Random.Range(1f, 1.6f);
                                pamp.Play();
                                GameObject bull = Instantiate(bullet, fireFrom.position, fireFrom.rotation);
                                GameObject bull2 = Instantiate(bullet, fireFrom.position, fireFrom.rotation);
                                GameObject bull3 = Instantiate(bullet, fireFrom.position, fireFrom.rotation);
                                GameObject bull4 = Instantiate(bullet, fireFrom.position, fireFrom.rotation);
                                bull.gameObject.transform.LookAt(aimPos);
                                bull.GetComponent<Bullet>().turret = false;
                                bull2.gameObject.transform.LookAt(aimPos);
                                bull2.GetComponent<Bullet>().turret = false;
                                bull3.gameObject.transform.LookAt(aimPos);
                                bull3.GetComponent<Bullet>().turret = false;
                                bull4.gameObject.transform.LookAt(aimPos);
                                bull4.GetComponent<Bullet>().turret = false;
                                if (randomExplode < explodeChance)
                                {

                                    bull.GetComponent<Bullet>().explosive = true;
                                    bull2.GetComponent<Bullet>().explosive = true;
                                    bull3.GetComponent<Bullet>().explosive = true;
                                    bull4.GetComponent<Bullet>().explosive = true;
                                }
                                else
                                {

                                    bull.GetComponent<Bullet>().explosive = false;
                                    bull2.GetComponent<Bullet>().explosive = false;
                                    bull3.GetComponent<Bullet>().explosive = false;
                                    bull4.GetComponent<Bullet>().explosive = false;
                                }
                                if (randomCrit < critChance)
                                {
                                    bull.GetComponent<Bullet>().crit = true;
                                    bull2.GetComponent<Bullet>().crit = true;
                                    bull3.GetComponent<Bullet>().crit = true;
                                    bull4.GetComponent<Bullet>().crit = true;
                                }
                                else
                                {
                                    bull.GetComponent<Bullet>().crit = false;
                                    bull2.GetComponent<Bullet>().crit = false;
                                    bull3.GetComponent<Bullet>().crit = false;
                                    bull4.GetComponent<Bullet>().crit = false;
                                }
                            }
                            #endregion
                            // Ammo spent matches the bullets spawned. During a HubCanvas.challenge
                            // with chalTarget 2, the challenge counter drops by the same amount.
                            if (Armoury.gun != 5)
                            {
                                ammo--;
                                if (HubCanvas.challenge && CurrentMission.chalTarget == 2)
                                {
                                    CurrentMission.chalCurrent--;
                                }
                            }
                            else
                            {
                                ammo = ammo - 4;
                                if (HubCanvas.challenge && CurrentMission.chalTarget == 2)
                                {
                                    CurrentMission.chalCurrent = CurrentMission.chalCurrent - 4;
                                }
                            }

                            // A reload of 1 drains at rate per second, so a rate of 3 allows a
                            // shot about every third of a second.
                            reload = 1;
                        }
                    }
                    else
                    {
                        CanvasCont.noAmmoTimer = 0.5f;
                        CanvasCont.noAmmoMessage = "NO AMMO";
                    }
                }
                else
                {
                    CanvasCont.noAmmoTimer = 0.5f;
                    CanvasCont.noAmmoMessage = "OVERHEATED";
                }
                

            }
        }
        else
        {
            // A fuel cell in hand puts the scope and the laser away.
            sniping = false;
            fpsCam.enabled = true;
            scope.enabled = false;
            line.enabled = false;
        }
        // The overheat flag clears only once heat reaches zero, not when it falls back under 99.
        if (overheat)
        {
            over = 1;
            if (heat <= 0)
            {
                overheat = false;
            }
        }
        else
        {
            over = 0;
        }

        if (ammo < 0)
        {
            ammo = 0;
        }
        // While SlowMo.slowJuice is above zero, reload drains six times faster and heat cools at a
        // flat 65 per second, ignoring Perks.cool.
        if (reload > 0)
        {
            if (SlowMo.slowJuice <= 0f)
            {
                reload -= Time.deltaTime * Armoury.rate;
            }
            else
            {
                reload -= Time.deltaTime * Armoury.rate * 6f;
            }
            
        }
        // Normal cooling is 10 per second, or 25 while overheated, plus Perks.cool. From 100 with
        // a cool of 5, an overheat lasts about 100/30, roughly 3.3 seconds.
        if (heat > 0)
        {
            if (SlowMo.slowJuice <= 0f)
            {
                if (!overheat)
                {
                    heat -= Time.deltaTime * 10;
                    heat -= Time.deltaTime * Perks.cool;
                }
                else
                {
                    heat -= Time.deltaTime * 25;
                    heat -= Time.deltaTime * Perks.cool;
                }
            }
            else
            {
                heat -= Time.deltaTime * 65;
            }
        }
        // This check runs after cooling, so a shot must leave heat above 99 after this frame's
        // drain to trigger an overheat.
        if (heat > 99)
        {
            overheat = true;
        }
        // Grenades can be thrown even while holding a fuel cell, but not while paused.
        if (Input.GetKeyDown(KeyCode.G) && PauseCan.pause == 0)
        {
            if (grenades>0)
            {
                // The grenade spawns at the muzzle facing its direction, and the Grenade script
                // throws it forward from there.
                GameObject gren = Instantiate(grenade, fireFrom.position, fireFrom.rotation);
                grenades--;
            }
            else
            {
                CanvasCont.noAmmoTimer = 0.5f;
                CanvasCont.noAmmoMessage = "NO GRENADES";
            }
            
        }
        // The torch object shows only when it is switched on and not in the off half of a flicker.
        if (lightOn && flickerOn)
        {
            flashLight.gameObject.SetActive(true);
        }
        else
        {
            flashLight.gameObject.SetActive(false);
        }
        if (Input.GetKeyDown(KeyCode.F))
        {
            lightOn = !lightOn;
        }
        if (lightOn)
        {
            // The flicker countdown runs only while the torch is on. When it ends, the light
            // toggles every 0.1 to 0.4 seconds until the burst count is used up, then stays steady
            // for another 10 to 59 seconds.
            flashLightFlicker -= Time.deltaTime;
            if (flashLightFlicker <= 0f)
            {
                flickerToggle -= Time.deltaTime;
                if (flickerToggle <= 0f)
                {
                    flickerToggle = Random.Range(0.1f, 0.4f);
                    flickerOn = !flickerOn;
                    flickers--;
                }
                if (flickers <= 0)
                {
                    // Later bursts use 4 to 9 toggles, while the first burst set in Start uses 2
                    // to 5.
                    flickers = Random.Range(4, 10);
                    flashLightFlicker = Random.Range(10, 60);
                    flickerOn = true;
                }
            }
        }
    }

    /// <summary>
    /// Clears the carried flag and spawns a fresh, unbroken pickup at the gun's position. dropCell
    /// then blocks another E drop until the carry flag is seen false.
    /// </summary>
    public void DropCell()
    {
        CanvasCont.carryFuelCell = false;
        GameObject cell = Instantiate(fuelCellDrop, transform.position, Quaternion.identity);
        cell.GetComponent<FuelCellPickup>().broken = false;
        dropCell = true;
    }
}
