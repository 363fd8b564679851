/*
 * Runs an upgrade shop of three panels, where a shared balance in CanvasCont.yourPamps buys and
 * sells levels held in static fields. Awake loads each level from PlayerPrefs or a default. Every
 * frame, Update rebuilds costs with Prices, shows the active panel, writes the levels back to
 * PlayerPrefs, refreshes the labels and enables each buy or sell button. Plus methods take the
 * current cost and raise a level, while Min methods lower it and refund. Where a cost depends on
 * the level, Min calls Prices after lowering, so the refund equals what was paid for that step.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradePan : MonoBehaviour {


    public GameObject starting;
    public GameObject equipment;
    public GameObject comingSoon;
    /// <summary>
    /// Panel index from 1 to 3: 1 shows starting, 2 shows equipment and 3 shows comingSoon; any
    /// other value leaves the panels as they were.
    /// </summary>
    public static int screen;
    /// <summary>
    /// The level fields are static, so they belong to the class rather than to this panel and keep
    /// their values for the whole run of the program, across scene loads, until Awake reloads them.
    /// </summary>
    public static int startingFloor;
    /// <summary>
    /// Set in the Inspector and never written by Prices, so the price of a floor is the same at
    /// every level; livesCost, maskCost, turretCost, droneCost, torchCost and explosiveCost work
    /// the same way.
    /// </summary>
    public int floorCost;
    public Button floorPlus, floorMin;
    public Text floorCostText, currentFloorText;
    public static int startingGold;
    /// <summary>
    /// Public, but Prices overwrites it every frame from startingGold, so a value set in the
    /// Inspector has no lasting effect; ammoCost behaves the same way.
    /// </summary>
    public int goldCost;
    public Button goldPlus, goldMin;
    public Text goldCostText, currentGoldText;
    public static int startingLives;
    public int livesCost;
    public Button livesPlus, livesMin;
    public Text livesCostText, currentLivesText;
    public static int startingAmmo;
    public int ammoCost;
    public Button ammoPlus, ammoMin;
    public Text ammoCostText, currentAmmoText;
    public static int gasMask;
    public int maskCost;
    public Button maskPlus, maskMin;
    public Text maskCostText, currentMaskText;

    public static int cooldown;
    public int coolCost;
    public Button coolPlus, coolMin;
    public Text coolCostText, currentCoolText;

    public static int turretRate;
    public int turretCost;
    public Button turretPlus, turretMin;
    public Text turretCostText, currentTurretText;

    public static int ability;
    public int abilityCost;
    public Button abilityPlus, abilityMin;
    public Text abilityCostText, currentAbilityText;

    public static int explosive;
    public int explosiveCost;
    public Button explosivePlus, explosiveMin;
    public Text explosiveCostText, currentExplosiveText;
    private float explosiveDis;

    public static int drone;
    public int droneCost;
    public Button dronePlus, droneMin;
    public Text droneCostText, currentDroneText;

    public static int regen;
    public int regenCost;
    public Button regenPlus, regenMin;
    public Text regenCostText, currentRegenText;

    public static int torch;
    public int torchCost;
    public Button torchPlus, torchMin;
    public Text torchCostText, currentTorchText;

    public static int hp;
    public int hpCost;
    public Button hpPlus, hpMin;
    public Text hpCostText, currentHpText;

    public static int grens;
    public int grenCost;
    public Button grenPlus, grenMin;
    public Text grenCostText, currentGrenText;

    public static int damage;
    public int damageCost;
    public Button damPlus, damMin;
    public Text damCostText, currentDamText;

    public static int explodeDam;
    public int explodeDamCost;
    public Button exDamPlus, exDamMin;
    public Text exDamCostText, currentexDamText;

    public static int shield;
    /// <summary>
    /// Private like the three costs below it; all four come only from Prices.
    /// </summary>
    private int shieldCost;
    public Button shieldPlus;
    public Text shieldCostText, currentShieldText;

    public static int wage;
    private int wageCost;
    public Button wagePlus;
    public Text wageCostText, currentWageText;

    public static int leech;
    private int leechCost;
    public Button leechPlus;
    public Text leechCostText, currentLeechText;
    public static int turDam;
    private int turDamCost;
    public Button turDamPlus;
    public Text turDamCostText, currentTurDamText;



    /// <summary>
    /// Resets to the first panel and loads each level under its PlayerPrefs key, falling back to a
    /// default when the key is absent. Several defaults are also the lowest level that the Min
    /// methods and Update's button checks allow: explodeDam 25, grens 4, hp 100, ability 1,
    /// startingAmmo 50, startingLives 1 and startingFloor 1.
    /// </summary>
    void Awake ()
    {
        screen = 1;
        if (PlayerPrefs.HasKey("turdam"))
        {
            turDam = PlayerPrefs.GetInt("turdam");
        }
        else
        {
            // turDam starts at 10, and since it has no sell method it only rises from here, in
            // steps of 5.
            turDam = 10;
        }

        if (PlayerPrefs.HasKey("leech"))
        {
            leech = PlayerPrefs.GetInt("leech");
        }
        else
        {
            leech = 0;
        }

        if (PlayerPrefs.HasKey("wage"))
        {
            wage = PlayerPrefs.GetInt("wage");
        }
        else
        {
            wage = 0;
        }

        if (PlayerPrefs.HasKey("shield"))
        {
            shield = PlayerPrefs.GetInt("shield");
        }
        else
        {
            shield = 0;
        }

        if (PlayerPrefs.HasKey("explodeDam"))
        {
            explodeDam = PlayerPrefs.GetInt("explodeDam");
        }
        else
        {
            explodeDam = 25;
        }

        if (PlayerPrefs.HasKey("extradamage"))
        {
            damage = PlayerPrefs.GetInt("extradamage");
        }
        else
        {
            damage = 0;
        }

        if (PlayerPrefs.HasKey("startgrens"))
        {
            grens = PlayerPrefs.GetInt("startgrens");
        }
        else
        {
            grens = 4;
        }

        // The key for hp is maxHP; keys and field names differ in several places, so a new level
        // needs the same key here and in Update's SetInt calls.
        if (PlayerPrefs.HasKey("maxHP"))
        {
            hp = PlayerPrefs.GetInt("maxHP");
        }
        else
        {
            hp = 100;
        }

        if (PlayerPrefs.HasKey("torch"))
        {
            torch = PlayerPrefs.GetInt("torch");
        }
        else
        {
            torch = 0;
        }

        if (PlayerPrefs.HasKey("regen"))
        {
            regen = PlayerPrefs.GetInt("regen");
        }
        else
        {
            regen = 0;
        }

        if (PlayerPrefs.HasKey("drone"))
        {
            drone = PlayerPrefs.GetInt("drone");
        }
        else
        {
            drone = 0;
        }

        if (PlayerPrefs.HasKey("explosive"))
        {
            explosive = 0;
        }
        else
        {
            explosive = 0;
        }

        if (PlayerPrefs.HasKey("ability"))
        {
            ability = PlayerPrefs.GetInt("ability");
        }
        else
        {
            ability = 1;
        }

        if (PlayerPrefs.HasKey("turret"))
        {
            turretRate = PlayerPrefs.GetInt("turret");
        }
        else
        {
            turretRate = 0;
        }

        if (PlayerPrefs.HasKey("cool"))
        {
            cooldown = PlayerPrefs.GetInt("cool");
        }
        else
        {
            cooldown = 0;
        }

        if (PlayerPrefs.HasKey("mask"))
        {
            gasMask = PlayerPrefs.GetInt("mask");
        }
        else
        {
            gasMask = 0;
        }

        if (PlayerPrefs.HasKey("startAmmo"))
        {
            startingAmmo = PlayerPrefs.GetInt("startAmmo");
        }
        else
        {
            startingAmmo = 50;
        }

        if (PlayerPrefs.HasKey("startFloor"))
        {
            startingFloor = PlayerPrefs.GetInt("startFloor");
        }
        else
        {
            startingFloor = 1;
        }

        if (PlayerPrefs.HasKey("startingLives"))
        {
            startingLives = PlayerPrefs.GetInt("startingLives");
        }
        else
        {
            startingLives = 1;
        }

        if (PlayerPrefs.HasKey("startGold"))
        {
            startingGold = PlayerPrefs.GetInt("startGold");
        }
        else
        {
            startingGold = 0;
        }
    }


    /// <summary>
    /// Rebuilds every level-dependent cost from the current levels. Update calls it each frame,
    /// and the Min methods call it after lowering a level so the refund is the price of the
    /// level sold.
    /// </summary>
    void Prices ()
    {
        // turDam starts at 10 and rises by 5, so this cost climbs by about 2 per purchase.
        turDamCost = 4 + Mathf.RoundToInt(turDam * 0.35f);
        // At leech 0 the cost is 10; at leech 1, 6.6 rounds to 7, so the second step costs 17.
        leechCost = 10 + Mathf.RoundToInt(leech * 6.6f);
        // Quadratic in the level: damage 0 costs 6, 1 costs 7, 2 costs 10 and 3 costs 15.
        damageCost = 6 + (damage * damage);
        // explodeDam starts at 25 and rises by 10: at 25, 1.25 rounds to 1 for a cost of 3; at 35,
        // 1.75 rounds to 2 for a cost of 4.
        explodeDamCost = 2 + Mathf.RoundToInt(explodeDam * 0.05f);
        // hp rises by 10 from 100: at 100 the cost is 3 + 5 = 8, and at 200 it is 3 + 10 = 13.
        hpCost = 3 + Mathf.RoundToInt(hp * 0.05f);
        // shield rises by 10: at 0 the cost is 5, and at 10 it is 5 + round(8.33) = 13.
        shieldCost = 5 + Mathf.RoundToInt(shield / 1.2f);
        // wage rises by 5: at 0 the cost is 4, and at 5 it is 4 + round(8.33) = 12.
        wageCost = 4 + Mathf.RoundToInt(wage / 0.6f);
        // Linear: 1 at level 0, then 2 more for each level.
        coolCost = 1 + (cooldown * 2);
        // ability starts at 1, so the first purchase costs 3 and the next costs 6.
        abilityCost = 2 + (ability * ability);
        // startingAmmo / 100 is integer division done before RoundToInt, so the fraction is
        // dropped: 50 and 75 give a cost of 1, and 100 to 175 give 2.
        ammoCost = 1 + Mathf.RoundToInt(startingAmmo / 100);
        // Same integer division: gold from 0 to 700 costs 1, and from 800 to 1500 costs 2.
        goldCost = 1 + Mathf.RoundToInt(startingGold / 800);
        // grens moves in steps of 4: at 4, 0.615 rounds to 1 for a cost of 4; at 8, 1.23 rounds to
        // 1, so the cost is still 4; at 12, 1.85 rounds to 2 for a cost of 5.
        grenCost = 3 + Mathf.RoundToInt(grens / 6.5f);
        // Product of two rounded terms: regen 0 costs 12; regen 1 gives 5 * 2 = 10, for 22; regen
        // 2 gives round(9.6) = 10 times round(3.6) = 4, which is 40, for 52.
        regenCost = 12 + (Mathf.RoundToInt(regen * 4.8f) * Mathf.RoundToInt(regen * 1.8f));
    }

    void Update ()
    {
        // Prices runs first so that the labels and button checks below read costs matching the
        // current levels, including changes made by button handlers since the last frame.
        Prices();

        // Exactly one of the three panels is active when screen is 1, 2 or 3.
        if (screen == 1)
        {
            starting.SetActive(true);
            equipment.SetActive(false);
            comingSoon.SetActive(false);
        }
        if (screen == 2)
        {
            starting.SetActive(false);
            equipment.SetActive(true);
            comingSoon.SetActive(false);
        }

        if (screen == 3)
        {
            starting.SetActive(false);
            equipment.SetActive(false);
            comingSoon.SetActive(true);
        }

        // Every level is written back and saved each frame, so a purchase is stored at the next
        // Update with no separate save step; the keys match those read in Awake.
        PlayerPrefs.SetInt("turdam", turDam);
        PlayerPrefs.SetInt("leech", leech);
        PlayerPrefs.SetInt("wage", wage);
        PlayerPrefs.SetInt("explodeDam", explodeDam);
        PlayerPrefs.SetInt("extradamage", damage);
        PlayerPrefs.SetInt("startgrens", grens);
        PlayerPrefs.SetInt("maxHP", hp);
        PlayerPrefs.SetInt("torch", torch);
        PlayerPrefs.SetInt("regen", regen);
        PlayerPrefs.SetInt("drone", drone);
        PlayerPrefs.SetInt("ability", ability);
        PlayerPrefs.SetInt("turret", turretRate);
        PlayerPrefs.SetInt("cool", cooldown);
        PlayerPrefs.SetInt("mask", gasMask);
        PlayerPrefs.SetInt("startAmmo", startingAmmo);
        PlayerPrefs.SetInt("startingLives", startingLives);
        PlayerPrefs.SetInt("startFloor", startingFloor);
        PlayerPrefs.SetInt("startGold", startingGold);
        PlayerPrefs.SetInt("shield", shield);
        PlayerPrefs.Save();



        // Labels show the current level next to its price, and some add a unit or sign such as /s,
        // x, m or a pound sign.
        turDamCostText.text = turDamCost.ToString();
        currentTurDamText.text = turDam.ToString();
        currentLeechText.text = "+" + leech.ToString();
        leechCostText.text = leechCost.ToString();
        currentWageText.text = wage.ToString() + "/s";
        wageCostText.text = wageCost.ToString();
        currentShieldText.text = shield.ToString();
        shieldCostText.text = shieldCost.ToString();

        currentFloorText.text = startingFloor.ToString();
        floorCostText.text = floorCost.ToString();
        currentGoldText.text = "£" + startingGold.ToString();
        goldCostText.text = goldCost.ToString();
        currentLivesText.text = startingLives.ToString();
        livesCostText.text = livesCost.ToString();
        currentAmmoText.text = startingAmmo.ToString();
        ammoCostText.text = ammoCost.ToString();
        currentMaskText.text = gasMask.ToString();
        maskCostText.text = maskCost.ToString();
        currentCoolText.text = cooldown.ToString();
        coolCostText.text = coolCost.ToString();
        currentTurretText.text = turretRate.ToString();
        turretCostText.text = turretCost.ToString();
        currentAbilityText.text = "x" + ability.ToString();
        abilityCostText.text = abilityCost.ToString();
        currentDroneText.text = drone.ToString();
        droneCostText.text = droneCost.ToString();
        currentRegenText.text = regen.ToString() + "/s";
        regenCostText.text = regenCost.ToString();
        currentTorchText.text = "+ " + torch.ToString() + "m";
        torchCostText.text = torchCost.ToString();
        currentHpText.text = hp.ToString();
        hpCostText.text = hpCost.ToString();
        currentGrenText.text = grens.ToString();
        grenCostText.text = grenCost.ToString();
        currentDamText.text = "+" + damage.ToString();
        damCostText.text = damageCost.ToString();
        exDamCostText.text = explodeDamCost.ToString();
        currentexDamText.text = explodeDam.ToString();

        // For each upgrade, the buy button is enabled only while the balance covers the current
        // price, and the sell button only while the level is above its starting value. The
        // handlers repeat the balance and level checks, so a click on a stale button does nothing.
        if (CanvasCont.yourPamps >= turDamCost)
        {
            turDamPlus.interactable = true;
        }
        else
        {
            turDamPlus.interactable = false;
        }

        if (CanvasCont.yourPamps >= leechCost)
        {
            leechPlus.interactable = true;
        }
        else
        {
            leechPlus.interactable = false;
        }

        if (CanvasCont.yourPamps >= wageCost)
        {
            wagePlus.interactable = true;
        }
        else
        {
            wagePlus.interactable = false;
        }

        if (CanvasCont.yourPamps >= shieldCost)
        {
            shieldPlus.interactable = true;
        }
        else
        {
            shieldPlus.interactable = false;
        }

        // 25 is both the default from Awake and ExDamMin's own floor, so the level can't be sold
        // below where it started.
        if (explodeDam <= 25)
        {
            exDamMin.interactable = false;
        }
        else
        {
            exDamMin.interactable = true;
        }
        if (CanvasCont.yourPamps < explodeDamCost)
        {
            exDamPlus.interactable = false;
        }
        else
        {
            exDamPlus.interactable = true;
        }

        if (damage <= 0)
        {
            damMin.interactable = false;
        }
        else
        {
            damMin.interactable = true;
        }
        if (CanvasCont.yourPamps < damageCost)
        {
            damPlus.interactable = false;
        }
        else
        {
            damPlus.interactable = true;
        }

        if (grens <= 4)
        {
            grenMin.interactable = false;
        }
        else
        {
            grenMin.interactable = true;
        }
        if (CanvasCont.yourPamps < grenCost)
        {
            grenPlus.interactable = false;
        }
        else
        {
            grenPlus.interactable = true;
        }

        if (hp <= 100)
        {
            hpMin.interactable = false;
        }
        else
        {
            hpMin.interactable = true;
        }
        if (CanvasCont.yourPamps < hpCost)
        {
            hpPlus.interactable = false;
        }
        else
        {
            hpPlus.interactable = true;
        }

        if (torch < 1)
        {
            torchMin.interactable = false;
        }
        else
        {
            torchMin.interactable = true;
        }
        if (CanvasCont.yourPamps < torchCost)
        {
            torchPlus.interactable = false;
        }
        else
        {
            torchPlus.interactable = true;
        }

        if (regen < 1)
        {
            regenMin.interactable = false;
        }
        else
        {
            regenMin.interactable = true;
        }
        if (CanvasCont.yourPamps < regenCost)
        {
            regenPlus.interactable = false;
        }
        else
        {
            regenPlus.interactable = true;
        }

        if (drone < 1)
        {
            droneMin.interactable = false;
        }
        else
        {
            droneMin.interactable = true;
        }
        // Besides the balance check, the buy button stays off once drone reaches 4; DronePlus
        // itself checks only the balance, so the cap holds only through this button state.
        if (CanvasCont.yourPamps < droneCost)
        {
            dronePlus.interactable = false;
        }
        else if (drone < 4)
        {
            dronePlus.interactable = true;
        }
        else
        {
            dronePlus.interactable = false;
        }

        if (ability <= 1)
        {
            abilityMin.interactable = false;
        }
        else
        {
            abilityMin.interactable = true;
        }
        if (CanvasCont.yourPamps < abilityCost)
        {
            abilityPlus.interactable = false;
        }
        else
        {
            abilityPlus.interactable = true;
        }

        if (turretRate <= 0)
        {
            turretMin.interactable = false;
        }
        else
        {
            turretMin.interactable = true;
        }
        if (CanvasCont.yourPamps < turretCost)
        {
            turretPlus.interactable = false;
        }
        else
        {
            turretPlus.interactable = true;
        }

        if (cooldown <= 0)
        {
            coolMin.interactable = false;
        }
        else
        {
            coolMin.interactable = true;
        }
        if (CanvasCont.yourPamps < coolCost)
        {
            coolPlus.interactable = false;
        }
        else
        {
            coolPlus.interactable = true;
        }

        // The mask is a single 0-or-1 purchase: sell is enabled only when it is owned, and buy
        // only when it is affordable and not owned.
        if (gasMask == 0)
        {
            maskMin.interactable = false;
        }
        else
        {
            maskMin.interactable = true;
        }
        if (CanvasCont.yourPamps < maskCost)
        {
            maskPlus.interactable = false;
        }
        else if (gasMask == 0)
        {
            maskPlus.interactable = true;
        }
        else
        {
            maskPlus.interactable = false;
        }

        if (startingAmmo <= 50)
        {
            ammoMin.interactable = false;
        }
        else
        {
            ammoMin.interactable = true;
        }
        if (CanvasCont.yourPamps < ammoCost)
        {
            ammoPlus.interactable = false;
        }
        else
        {
            ammoPlus.interactable = true;
        }

        if (startingLives <= 1)
        {
            livesMin.interactable = false;
        }
        else
        {
            livesMin.interactable = true;
        }
        if (CanvasCont.yourPamps < livesCost)
        {
            livesPlus.interactable = false;
        }
        else
        {
            livesPlus.interactable = true;
        }

        // startingGold moves in steps of 100 from a default of 0, so in practice this test
        // disables selling only at 0, matching GoldMin's check.
        if (startingGold <= 1)
        {
            goldMin.interactable = false;
        }
        else
        {
            goldMin.interactable = true;
        }
        if (CanvasCont.yourPamps < goldCost)
        {
            goldPlus.interactable = false;
        }
        else
        {
            goldPlus.interactable = true;
        }

        if (startingFloor <= 1)
        {
            floorMin.interactable = false;
        }
        else
        {
            floorMin.interactable = true;
        }
        if (CanvasCont.yourPamps < floorCost)
        {
            floorPlus.interactable = false;
        }
        else
        {
            floorPlus.interactable = true;
        }
    }

    /// <summary>
    /// Cycles forward through the three panels, wrapping from 3 back to 1; Update applies the
    /// change on its next run.
    /// </summary>
    public void NextScreen()
    {
        if (screen < 3)
        {
            screen++;
        }
        else
        {
            screen = 1;
        }
    }

    /// <summary>
    /// Cycles backward, wrapping from 1 to 3.
    /// </summary>
    public void PrevScreen()
    {
        if (screen > 1)
        {
            screen--;
        }
        else
        {
            screen = 3;
        }
    }


    // EQUIPMENT

    public void TurDamPlus()
    {
        // Each Plus method follows the same order: test the balance against the cost Prices last
        // computed, raise the level, then subtract that cost. turDam rises by 5 per purchase.
        if(CanvasCont.yourPamps >= turDamCost)
        {
            turDam += 5;
            CanvasCont.yourPamps -= turDamCost;
        }
    }

    public void LeechPlus()
    {
        if (CanvasCont.yourPamps >= leechCost)
        {
            leech++;
            CanvasCont.yourPamps -= leechCost;
        }
    }

    public void WagePlus()
    {
        if (CanvasCont.yourPamps >= wageCost)
        {
            wage += 5;
            CanvasCont.yourPamps -= wageCost;
        }
    }

    public void ShieldPlus()
    {
        if (CanvasCont.yourPamps >= shieldCost)
        {
            shield += 10;
            CanvasCont.yourPamps -= shieldCost;
        }
    }

    public void ExDamPlus()
    {
        if (CanvasCont.yourPamps >= explodeDamCost)
        {
            explodeDam += 10;
            CanvasCont.yourPamps -= explodeDamCost;
        }
    }

    /// <summary>
    /// Refunds return the cost rebuilt at the lowered level, which is the price the level sold was
    /// bought for, so buying and then selling gives back the full price paid.
    /// </summary>
    public void ExDamMin()
    {
        // From 35, the level drops to 25 and Prices gives 2 + round(1.25) = 3, which is the price
        // paid to go from 25 to 35.
        if (explodeDam > 25)
        {
            explodeDam -= 10;
            Prices();
            CanvasCont.yourPamps += explodeDamCost;
        }
    }

    public void DamPlus()
    {
        if (CanvasCont.yourPamps >= damageCost)
        {
            damage++;
            CanvasCont.yourPamps -= damageCost;
        }
    }

    public void DamMin()
    {
        // From damage 2, the level drops to 1 and Prices gives 6 + 1 = 7, which is the price paid
        // to go from 1 to 2.
        if (damage > 0)
        {
            damage--;
            Prices();
            CanvasCont.yourPamps += damageCost;
        }
    }

    public void GrenPlus()
    {
        if (CanvasCont.yourPamps >= grenCost)
        {
            grens += 4;
            CanvasCont.yourPamps -= grenCost;
        }
    }

    public void GrenMin()
    {
        // grens never goes below the default of 4; from 8, the refund is the cost at 4, which is
        // 4.
        if (grens > 4)
        {
            grens -= 4;
            Prices();
            CanvasCont.yourPamps += grenCost;
        }
    }

    public void HpPlus()
    {
        if (CanvasCont.yourPamps >= hpCost)
        {
            hp += 10;
            CanvasCont.yourPamps -= hpCost;
        }
    }

    public void HpMin()
    {
        // From 110, the level drops to 100 and the refund is 3 + 5 = 8, the price paid for that
        // step.
        if (hp > 100)
        {
            hp -= 10;
            Prices();
            CanvasCont.yourPamps += hpCost;
        }
    }

    public void TorchPlus()
    {
        if (CanvasCont.yourPamps >= torchCost)
        {
            torch+=1;
            CanvasCont.yourPamps -= torchCost;
        }
    }

    public void TorchMin()
    {
        // torchCost is an Inspector value that Prices does not touch, so the refund needs no
        // rebuild; the same holds for DroneMin, ExplosiveMin, TurretMin, MaskMin, LivesMin and
        // FloorMin.
        if (torch > 0)
        {
            torch -= 1;
            CanvasCont.yourPamps += torchCost;
        }
    }

    public void RegenPlus()
    {
        if (CanvasCont.yourPamps >= regenCost)
        {
            regen++;
            CanvasCont.yourPamps -= regenCost;
        }
    }

    public void RegenMin()
    {
        // From regen 1, the level drops to 0 and the refund is the level-0 cost of 12, the price
        // of the first step.
        if (regen > 0)
        {
            regen--;
            Prices();
            CanvasCont.yourPamps += regenCost;
        }
    }

    public void DronePlus()
    {
        if (CanvasCont.yourPamps >= droneCost)
        {
            drone++;
            CanvasCont.yourPamps -= droneCost;
        }
    }

    public void DroneMin()
    {
        if (drone > 0)
        {
            drone--;
            CanvasCont.yourPamps += droneCost;
        }
    }


    public void ExplosivePlus()
    {
        if (CanvasCont.yourPamps >= explosiveCost)
        {
            explosive++;
            CanvasCont.yourPamps -= explosiveCost;
        }
    }

    public void ExplosiveMin()
    {
        if (explosive > 0)
        {
            explosive--;
            CanvasCont.yourPamps += explosiveCost;
        }
    }

    public void AbilityPlus()
    {
        if (CanvasCont.yourPamps >= abilityCost)
        {
            ability++;
            CanvasCont.yourPamps -= abilityCost;
        }
    }

    public void AbilityMin()
    {
        // ability never drops below 1; from 2, the refund is 2 + 1 = 3.
        if (ability > 1)
        {
            ability--;
            Prices();
            CanvasCont.yourPamps += abilityCost;
        }
    }

    public void TurretPlus()
    {
        if(CanvasCont.yourPamps >= turretCost)
        {
            turretRate++;
            CanvasCont.yourPamps -= turretCost;
        }
    }

    public void TurretMin()
    {
        // Because the level is an integer, turretRate >= 1 is the same test as the > 0 used by the
        // other sell methods.
        if (turretRate >= 1)
        {
        turretRate--;
        CanvasCont.yourPamps += turretCost;
        }
    }

    public void CoolPlus()
    {
        if (CanvasCont.yourPamps >= coolCost)
        {
            cooldown++;
            CanvasCont.yourPamps -= coolCost;
        }
    }

    public void CoolMin()
    {
        // From cooldown 1, the refund is the level-0 cost of 1.
        if (cooldown > 0)
        {
            cooldown--;
            Prices();
            CanvasCont.yourPamps += coolCost;
        }
    }

    public void MaskPlus()
    {
        // Sets the mask to owned rather than counting up; Update turns the buy button off once it
        // is owned.
        if (CanvasCont.yourPamps >= maskCost)
        {
            gasMask = 1;
            CanvasCont.yourPamps -= maskCost;
        }
    }

    public void MaskMin()
    {
        // Only an owned mask, with value 1, can be sold, and the refund is the fixed Inspector
        // price.
        if (gasMask == 1)
        {
            gasMask = 0;
            CanvasCont.yourPamps += maskCost;
        }
    }

    public void AmmoPlus()
    {
        if (CanvasCont.yourPamps >= ammoCost)
        {
            // Ammo rises in steps of 25 from the default of 50.
            startingAmmo += 25;
            CanvasCont.yourPamps -= ammoCost;
        }
    }

    public void AmmoMin()
    {
        // From 75, the level drops to 50; 50 / 100 is 0 in integer division, so the refund is 1.
        if (startingAmmo > 50)
        {
            startingAmmo -= 25;
            Prices();
            CanvasCont.yourPamps += ammoCost;
        }
    }

    public void LivesPlus()
    {
        if (CanvasCont.yourPamps >= livesCost)
        {
            startingLives++;
            CanvasCont.yourPamps -= livesCost;
        }
    }

    public void LivesMin()
    {
        // Lives never go below 1.
        if (startingLives > 1)
        {
            startingLives--;
            CanvasCont.yourPamps += livesCost;
        }
    }

    public void GoldPlus()
    {
        if (CanvasCont.yourPamps >= goldCost)
        {
            // Gold rises in steps of 100.
            startingGold += 100;
            CanvasCont.yourPamps -= goldCost;
        }
    }

    public void GoldMin()
    {
        // From 100, the level drops to 0 and the refund is 1 + 0 / 800 = 1.
        if (startingGold > 1)
        {
            startingGold -= 100;
            Prices();
            CanvasCont.yourPamps += goldCost;
        }
    }

    public void FloorPlus()
    {
        if (CanvasCont.yourPamps >= floorCost)
        {
            startingFloor++;
            CanvasCont.yourPamps -= floorCost;
        }
    }

    public void FloorMin()
    {
        // The floor never goes below 1.
        if (startingFloor > 1)
        {
            startingFloor--;
            CanvasCont.yourPamps += floorCost;
        }
    }
}
