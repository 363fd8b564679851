/*
 * Perk vending machine. Start rolls one perk index that stays fixed for this machine. The damage
 * flag picks the damage list, and otherwise general picks between the general and health lists.
 * Each frame Update recomputes the price from level and purchases, paints the emission colour and
 * label, and shows the prompt when the player is inside the trigger and can afford it. Pressing E
 * with power on clears any showing perk panel, counts the purchase and calls Buy. Buy charges
 * CanvasCont.golds, raises the matching static in Perks and, if no panel is showing, fills the
 * ChallengePan fields that describe the perk.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthPerkShop : MonoBehaviour
{
    //same general logic as health station really, but just different variables
    //perks the others dont have
    bool nearPlayer;

    /// <summary>
    /// Index into this machine's perk list, fixed in Start: 0 to 4 when general is false, 0 to 5
    /// when it is true.
    /// </summary>
    int perk;

    /// <summary>
    /// Set once uses passes Perks.shopStock and never cleared here, so the machine stays sold out
    /// for the rest of its life.
    /// </summary>
    bool sold;

    /// <summary>
    /// Current price, recomputed every frame in Update and read again by Buy when charging.
    /// </summary>
    int cost;
    /// <summary>
    /// Level-based part of the price, before it is divided by Perks.shop.
    /// </summary>
    int costP1;

    //is it a health perk or an other thing
    public bool damage;
    public bool general;

    public Text costText;
    public Text perkName;

    public GameObject prompt;

    Renderer rend;
    /// <summary>
    /// Material taken from the renderer once in Start. The emission colour changes below are all
    /// made through it.
    /// </summary>
    Material mat;

    /// <summary>
    /// Purchases made from this machine. Each one adds 525 to the price and counts towards the
    /// sold-out check.
    /// </summary>
    int uses;

    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<Renderer>();
        mat = rend.material;
        //random perks

        if(!general)
        {
            // Integer Range excludes the upper bound, giving five possible perks here and six for
            // general machines.
            perk = UnityEngine.Random.Range(0, 5);
        }
        else
        {
            perk = UnityEngine.Random.Range(0, 6);
        }
     

        uses = 0;
    }

    // Update is called once per frame
    void Update()
    {

        // Sells shopStock + 1 times. With shopStock at 0, the first buy makes uses 1, which is
        // greater than 0, so the machine is then sold out.
        if(uses > Perks.shopStock)
        {
            sold = true;
        }

        // Under extraSelect 4 the level term is 375 per level instead of 750. Only that term is
        // halved, not the 525 per purchase.
        if (NextLevelCont.extraSelect == 4)
        {
            //cheaper if the pipis man is in the store
            costP1 = 375 * RandomMaster.level;
        }
        else
        {
            // Example at level 2, with Perks.shop at 1 and no discount: costP1 is 1500, so the
            // first purchase costs 1500 and the second 525 + 1500 = 2025.
            costP1 = 750 * RandomMaster.level;
        }

        //prices increase with level and uses
        cost = Mathf.RoundToInt(525 * uses + (costP1 / Perks.shop));

        // A sold-out machine shows dark and grey whether or not the power is on.
        if(!sold)
        {
            // A powerOut above zero counts as powered. Otherwise the machine shows NO POWER and
            // hides the price.
            if(RandomMaster.powerOut > 0)
            {
                if (nearPlayer)
                {
                    // The price is shown only to a player standing in the trigger.
                    costText.text = "£" + cost.ToString();
                    costText.gameObject.SetActive(true);
                }
                else
                {
                    costText.gameObject.SetActive(false);
                }

                // Colour marks the list (green for health, yellow for general, red for damage),
                // and each label matches the perk case of the same index in Buy.
                if(!damage)
                {
                    if(!general)
                    {
                        mat.SetColor("_EmissionColor", Color.green);

                        perkName.color = Color.green;
                        //perksnames
                        if(perk == 0)
                        {
                            perkName.text = "+ MAX HEALTH";
                        }

                        if(perk == 1)
                        {
                            perkName.text = "+ Health REGEN Speed";
                        }

                        if(perk == 2)
                        {
                            perkName.text = "+ EXPLOSION PROTECTION";
                        }

                        if(perk == 3)
                        {
                            perkName.text = "+ HEALTH LEECH";
                        }

                        if(perk == 4)
                        {
                            // Index 4 is a second MAX HEALTH slot, and Buy also adds 20 max health
                            // for it. Max health therefore comes up twice as often as any other
                            // health perk.
                            perkName.text = "+ MAX HEALTH";
                        }
                    }
                    else
                    {
                        mat.SetColor("_EmissionColor", Color.yellow);

                        perkName.color = Color.yellow;
                        //perksnames
                        if (perk == 0)
                        {
                            perkName.text = "+ RICOCHET";
                        }

                        if (perk == 1)
                        {
                            perkName.text = "+ JUMP HEIGHT";
                        }

                        if (perk == 2)
                        {
                            perkName.text = "+ MOVEMENT SPEED";
                        }

                        if (perk == 3)
                        {
                            perkName.text = "+ SHIELD";
                        }

                        if (perk == 4)
                        {
                            perkName.text = "+ GUN FIRE RATE";
                        }

                        if (perk == 5)
                        {
                            // Index 5 exists only on general machines, whose roll runs up to 5.
                            perkName.text = "+ MINIMUM WAGE";
                        }
                    }
                    
                }
                else
                {
                    mat.SetColor("_EmissionColor", Color.red);

                    perkName.color = Color.red;
                    //perksnames
                    if (perk == 0)
                    {
                        perkName.text = "+ DAMAGE";
                    }

                    if (perk == 1)
                    {
                        perkName.text = "+ EXPLOSION DAMAGE";
                    }

                    if (perk == 2)
                    {
                        perkName.text = "+ HEADHUNTER";
                    }

                    if (perk == 3)
                    {
                        perkName.text = "+ GUN BASE DAMAGE";
                    }

                    if (perk == 4)
                    {
                        perkName.text = "+ TURRET DAMAGE";
                    }
                }
            }
            else
            {
                // Black emission makes the machine read as unlit while the power is out.
                mat.SetColor("_EmissionColor", Color.black);

                perkName.color = Color.red;
                perkName.text = "NO POWER";

                costText.gameObject.SetActive(false);
            }
           
        }
        else
        {
            mat.SetColor("_EmissionColor", Color.black);

            costText.gameObject.SetActive(false);

            perkName.color = Color.grey;
            perkName.text = "SOLD OUT";
        }

        // The prompt needs all three: player near, enough golds and not sold. Power is checked
        // only on the key press, so the prompt can show during a power cut while no purchase goes
        // through.
        if(nearPlayer)
        {
            if(CanvasCont.golds >= cost)
            {
                if (!sold)
                {
                    prompt.SetActive(true);
                    if(Input.GetKeyDown(KeyCode.E) && RandomMaster.powerOut > 0)
                    {
                        // Clears any perk panel already showing so it can show this purchase. The
                        // flag is cleared too, as ChallengePan only updates it in its next Update.
                        if(ChallengePan.perkShowing)
                        {
                            ChallengePan.perkTimer = 0;
                            ChallengePan.perkShowing = false;
                        }

                        // Counted here before Buy runs. Update has already checked golds and sold,
                        // which are the same conditions Buy tests again.
                        MenuTest.perks++;
                        Buy();
                    }
                }
                else
                {
                    prompt.SetActive(false);
                }
            }
            else
            {
                prompt.SetActive(false);
            }
        }
        else
        {
            prompt.SetActive(false);
        }
    }

    /// <summary>
    /// Called from Update once its checks pass. It takes the price computed this frame, before uses
    /// goes up, so the next frame's price rises by 525. It also adds the price to StatPanel.moneys
    /// as money spent.
    /// </summary>
    void Buy()
    {
        //if enough cash buy
        if(CanvasCont.golds >= cost && sold == false)
        {
            AudioPlayer.buyPlay = 1;
            uses++;
            CanvasCont.golds -= cost;
            StatPanel.moneys += cost;

            if (!damage)
            {
                if (!general)
                {
                    //depending on the perk, add the thing!
                    if (perk == 0)
                    {
                        Perks.maxHealth += 20;

                        // Every perk fills the ChallengePan name, colour, description and a timer
                        // of 4, but only when no panel is showing. The key handler in Update
                        // clears that flag first, so a purchase made here always fills them.
                        if (!ChallengePan.perkShowing)
                        {
                            ChallengePan.perkTimer = 4;
                            ChallengePan.perkName = "+ MAX HEALTH";
                            ChallengePan.textCol = Color.green;

                            ChallengePan.perkCurrent = "Extra health. (Current: " + Perks.maxHealth.ToString() + ")";
                        }


                    }

                    if (perk == 1)
                    {
                        Perks.regen += 1;

                        if(!ChallengePan.perkShowing)
                        {
                            ChallengePan.perkTimer = 4;
                            ChallengePan.perkName = "+ Health REGEN Speed";
                            ChallengePan.textCol = Color.green;

                            // The shown rate adds UpgradePan.regen to the perk regen. For example,
                            // 2 + 1 shows +3 per second.
                            int tempRegen = UpgradePan.regen + Perks.regen;

                            ChallengePan.perkCurrent = "Your health regenerates faster. (Current: +" + tempRegen.ToString() + " per second)";
                        }
                    }

                    if (perk == 2)
                    {
                        Perks.explodeProtect += 1;

                        if (!ChallengePan.perkShowing)
                        {
                            ChallengePan.perkTimer = 4;
                            ChallengePan.perkName = "+ EXPLOSION PROTECTION";
                            ChallengePan.textCol = Color.green;

                            // Each level is shown as 10 percent, so 3 purchases show -30%.
                            int tempExplode = Perks.explodeProtect * 10;

                            ChallengePan.perkCurrent = "Explosions hurt you slightly less. (Current: -" + tempExplode.ToString() + "% explosion damage)";
                        }

                        // From 10 levels on, the achievement flag is set and written to
                        // PlayerPrefs under exproof, so it persists between sessions. It is
                        // written again on every later purchase of this perk.
                        if(Perks.explodeProtect >= 10)
                        {
                            //get achievement!
                            StatPanel.exProofs = 1;
                            PlayerPrefs.SetInt("exproof", StatPanel.exProofs);
                            PlayerPrefs.Save();
                        }
                    }

                    if (perk == 3)
                    {
                        Perks.leech += 1;

                        if (!ChallengePan.perkShowing)
                        {
                            ChallengePan.perkTimer = 4;
                            ChallengePan.perkName = "+ HEALTH LEECH";
                            ChallengePan.textCol = Color.green;

                            ChallengePan.perkCurrent = "Instantly receive health after eliminating an enemy. (Current: +" + Perks.leech.ToString() + " hp)";
                        }
                    }

                    if (perk == 4)
                    {
                        // Same effect and text as index 0.
                        Perks.maxHealth += 20;

                        if (!ChallengePan.perkShowing)
                        {
                            ChallengePan.perkTimer = 4;
                            ChallengePan.perkName = "+ MAX HEALTH";
                            ChallengePan.textCol = Color.green;

                            ChallengePan.perkCurrent = "Extra health. (Current: " + Perks.maxHealth.ToString() + ")";
                        }
                    }
                }
                else
                {
                    if (perk == 0)
                    {
                        Perks.bounces += 1;

                        if (!ChallengePan.perkShowing)
                        {
                            ChallengePan.perkTimer = 4;
                            ChallengePan.perkName = "+ RICOCHET";
                            ChallengePan.textCol = Color.yellow;

                            ChallengePan.perkCurrent = "Chance your bullets will ricochet in a random direction.";
                        }
                    }

                    if (perk == 1)
                    {
                        Perks.jumpHeight += 0.5f;

                        if (!ChallengePan.perkShowing)
                        {
                            ChallengePan.perkTimer = 4;
                            ChallengePan.perkName = "+ Jump Height";
                            ChallengePan.textCol = Color.yellow;

                            // The display adds 6 to the perk's extra height with one decimal, so a
                            // jumpHeight of 1.0 shows 7.0.
                            float tempJump = Perks.jumpHeight + 6;

                            ChallengePan.perkCurrent = "Jump slightly higher. (Current: " + tempJump.ToString("F1") + ")";
                        }
                    }

                    if (perk == 2)
                    {
                        Perks.walkSpeed += 0.5f;

                        if (!ChallengePan.perkShowing)
                        {
                            ChallengePan.perkTimer = 4;
                            ChallengePan.perkName = "+ Movement Speed";
                            ChallengePan.textCol = Color.yellow;

                            // Same idea with an offset of 8, so a walkSpeed of 0.5 shows 8.5.
                            float tempSpeed = Perks.walkSpeed + 8;

                            ChallengePan.perkCurrent = "Move slightly faster. (Current: " + tempSpeed.ToString("F1") + ")";
                        }
                    }

                    if (perk == 3)
                    {
                        Perks.shield += 25;

                        if (!ChallengePan.perkShowing)
                        {
                            ChallengePan.perkTimer = 4;
                            ChallengePan.perkName = "+ SHIELD";
                            ChallengePan.textCol = Color.yellow;

                            ChallengePan.perkCurrent = "A recharging shield. (Current: +" + Perks.shield.ToString() + ")";
                        }
                    }

                    if (perk == 4)
                    {
                        Perks.gunRate += 0.2f;

                        if (!ChallengePan.perkShowing)
                        {
                            ChallengePan.perkTimer = 4;
                            ChallengePan.perkName = "+ GUN FIRE RATE";
                            ChallengePan.textCol = Color.yellow;

                            ChallengePan.perkCurrent = "Your gun shoots slightly faster!";
                        }
                    }

                    if (perk == 5)
                    {
                        //op
                        Perks.wage += 5;

                        if (!ChallengePan.perkShowing)
                        {
                            ChallengePan.perkTimer = 4;
                            ChallengePan.perkName = "+ MINIMUM WAGE";
                            ChallengePan.textCol = Color.yellow;

                            // The shown rate is the whole Perks.wage, rising by 5 per purchase, so
                            // two purchases from zero show £10 /s.
                            ChallengePan.perkCurrent = "Get a steady flow of money while the exit is unlocking. (Current: £" + Perks.wage.ToString() + " /s)";
                        }
                    }
                }
            }
            else
            {
                if (perk == 0)
                {
                    // With int bounds the amount is 1 to level + 3, for example 1 to 5 at level 2.
                    // Each purchase adds a random amount whose ceiling grows with level.
                    Perks.damage += UnityEngine.Random.Range(1, RandomMaster.level + 4);

                    if (!ChallengePan.perkShowing)
                    {
                        ChallengePan.perkTimer = 4;
                        ChallengePan.perkName = "+ DAMAGE";
                        ChallengePan.textCol = Color.red;

                        // The shown total adds UpgradePan.damage, so 4 + 10 shows +14.
                        int tempDam = Perks.damage + UpgradePan.damage;

                        ChallengePan.perkCurrent = "You deal extra damage after your gun's base damage. nice! (Current: +" + tempDam.ToString() + ")";
                    }
                }

                if (perk == 1)
                {
                    // Adds a flat level × 10 per purchase, which is 30 at level 3.
                    Perks.explodeDamage += RandomMaster.level * 10;

                    if (!ChallengePan.perkShowing)
                    {
                        ChallengePan.perkTimer = 4;
                        ChallengePan.perkName = "+ EXPLOSION DAMAGE";
                        ChallengePan.textCol = Color.red;

                        int tempExplode = UpgradePan.explodeDam + Perks.explodeDamage;

                        ChallengePan.perkCurrent = "Explosions do more damage to enemies. (Current: " + tempExplode.ToString() + ")";
                    }
                }

                if (perk == 2)
                {
                    // HeadFallOff reads headBonus when a head comes off. It adds it to
                    // Perks.headCurrent and sets Perks.headBonusTime to 5.
                    Perks.headBonus += 1;

                    if (!ChallengePan.perkShowing)
                    {
                        ChallengePan.perkTimer = 4;
                        ChallengePan.perkName = "HEADHUNTER";
                        ChallengePan.textCol = Color.red;

                        ChallengePan.perkCurrent = "Removing an enemy head temporarily increases your damage. (Current: + " + Perks.headBonus.ToString() + " damage per head)";
                    }
                }

                if (perk == 3)
                {
                    Perks.gunDam += 0.25f;

                    if (!ChallengePan.perkShowing)
                    {
                        ChallengePan.perkTimer = 4;
                        ChallengePan.perkName = "+ GUN BASE DAMAGE";
                        ChallengePan.textCol = Color.red;

                        // gunDam is shown times 100, so 1.25 shows 125%.
                        float tempDam = Perks.gunDam * 100;

                        ChallengePan.perkCurrent = "Your gun deals more base damage! (Current: " + tempDam.ToString() + "%)";
                    }
                }

                if (perk == 4)
                {
                    // Adds a flat 5 per purchase, and the panel shows the running total.
                    Perks.turDam += 5;

                    if (!ChallengePan.perkShowing)
                    {
                        ChallengePan.perkTimer = 4;
                        ChallengePan.perkName = "+ Turret Damage";
                        ChallengePan.textCol = Color.grey;

                        ChallengePan.perkCurrent = "Turrets deal more damage to enemies. (Current: " + Perks.turDam.ToString() + ")";
                    }
                }
            }
        }        
    }

    /// <summary>
    /// Tracks whether a Player-tagged collider is inside the trigger. Update reads this for the
    /// price text and the prompt.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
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
