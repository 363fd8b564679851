/*
 * Pay terminal for one of four services, chosen by the health, ammo, grenades or vents flag:
 * refill health to max, refill ammo to max, add four grenades, or close the level's vents. Start
 * sets a level-based purchase count and a small stock in perUse. Each frame Update prices the
 * service from level, difficulty, purchases and how much is missing, colours the terminal and
 * writes the prompt into useText. It calls Buy on E when the terminal is powered and affordable.
 * Buy charges CanvasCont.golds, applies the service and uses up one unit of stock, or all of it
 * for vents.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HealthStation : MonoBehaviour
{
    //instead of health recharging automatically, that basically never happened
    //instead have this terminal in the missions where you can buy back health with golds

    public Text useText;

    public bool random;

    public bool nearPlayer;

    public bool ammo;
    public bool health;

    public bool grenades;

    public bool vents;

    /// <summary>
    /// Flat part of every price, set to 10 in Start.
    /// </summary>
    int baseCost;

    int cost;

    /// <summary>
    /// Starts at level - 1, so deeper levels begin at a higher price. Each purchase adds 1.
    /// </summary>
    int uses;

    /// <summary>
    /// 17 per use, on top of the 35 per use inside the price, so each use adds 52 before the
    /// division by Perks.shop.
    /// </summary>
    int useBonus;

    /// <summary>
    /// Price before the extraSelect 4 halving.
    /// </summary>
    int costWork;

    /// <summary>
    /// Part of the price that scales with the service: missing health, missing ammo, or for
    /// grenades the number already held times level.
    /// </summary>
    int extraCostage;

    public Renderer rend;
    public Light light;

    /// <summary>
    /// Remaining purchases at this terminal, 2 or 3 plus Perks.shopStock. Zero makes the terminal
    /// sold out.
    /// </summary>
    int perUse;

    Canvas canvas;

    public List<GameObject> neons;

    public GameObject sign;

    public Texture healthIco;
    public Texture ammoIco;
    public Texture grenIco;

    // Start is called before the first frame update
    void Start()
    {
        nearPlayer = false;

        //ammo costs lass since it doesnt cost much
        baseCost = 10;

        //multiple uses increase the cost
        uses = RandomMaster.level - 1;

        //random uses
        perUse = UnityEngine.Random.Range(2, 4) + Perks.shopStock;

        // The parent of useText must carry the Canvas.
        canvas = useText.transform.parent.GetComponent<Canvas>();

        // With its raycaster off, this canvas does not respond to pointer clicks, so purchases go
        // through the E key only.
        canvas.GetComponent<GraphicRaycaster>().enabled = false;

        //hopefully avoid a particular crash
        if(sign == null)
        {
            // Update reads sign every frame for every service, so a terminal without one removes
            // itself.
            Destroy(this.gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        //cost the more you are missing so its fair
        if(health)
        {
            // For example, maxHealth 100 with hp 70 adds 30 to the price.
            extraCostage = (Perks.maxHealth - CanvasCont.hp);
        }
        else if (ammo)
        {
            extraCostage = (Perks.maxAmmo - Gun.ammo);
        }
        else if(grenades)
        {
            // Grenades get dearer the more the player already holds, so 2 held at level 3 adds 6.
            extraCostage = (Gun.grenades * RandomMaster.level);
        }
        else
        {
            extraCostage = 0;
        }

       useBonus = Mathf.RoundToInt(uses * 17);

        int difCost = RandomMaster.level * 10;

        int difFull = difCost * Difficulty.dif;

        // Example at level 3, difficulty 1, 20 health missing and Perks.shop at 1: uses starts at
        // 2, so 70 + 10 + 34 + 30 + 20 = 164. That is halved to 82 under extraSelect 4.
        costWork = Mathf.RoundToInt(Mathf.RoundToInt((uses * 35) + baseCost + useBonus + difFull + extraCostage) / Perks.shop);

        if(NextLevelCont.extraSelect == 4)
        {
            cost = Mathf.RoundToInt(costWork / 2);
        }
        else
        {
            cost = costWork;
        }

        //cost significantly more as the level goes on to offset it being "free" with money all over the place
        //also to use your money rather than constantly saving it

        //not uses with the vents
        if(vents)
        {
            // Vent pricing replaces the formula above, so 5 vents at level 2 cost 40. ventClosed
            // is shared, so once any terminal closes the vents, every vent terminal zeroes its
            // stock each frame.
            if(RandomMaster.ventClosed == 0)
            {
                cost = RandomMaster.vents * RandomMaster.level * 4;
            }
            else
            {
                perUse = 0;
            }
        }

        //colors and perks
        #region Display

        if (health)
        {
            rend.material.color = Color.green;
            light.color = Color.green;

            // The neons go black once stock runs out, marking the terminal as used up.
            foreach (GameObject neon in neons)
            {
                if (perUse > 0)
                {
                    neon.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.green);
                }
                else
                {
                    neon.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.black);
                }
            }

            sign.GetComponent<Renderer>().material.mainTexture = healthIco;
        }
        
        if(ammo)
        {
            rend.material.color = Color.yellow;
            light.color = Color.yellow;

            foreach (GameObject neon in neons)
            {
                if (perUse > 0)
                {
                    neon.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.yellow);
                }
                else
                {
                    neon.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.black);
                }
            }

            sign.GetComponent<Renderer>().material.mainTexture = ammoIco;
        }

        if(grenades)
        {
            rend.material.color = Color.magenta;
            light.color = Color.magenta;

            foreach (GameObject neon in neons)
            {
                if (perUse > 0)
                {
                    neon.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.magenta);
                }
                else
                {
                    neon.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.black);
                }
            }

            sign.GetComponent<Renderer>().material.mainTexture = grenIco;
        }

        if(vents)
        {
            rend.material.color = Color.grey;
            light.color = Color.grey;

            foreach (GameObject neon in neons)
            {
                if (perUse > 0)
                {
                    neon.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.gray);
                }
                else
                {
                    neon.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.black);
                }
            }

            // Vent terminals hide the sign instead of swapping its icon.
            sign.SetActive(false);
        }
        #endregion

        #region ButtonText

        // The prompt is written only while the player is inside the trigger, and the offers only
        // while powered.
        if (!nearPlayer)
        {
            useText.text = string.Empty;
        }
        else
        {
            if (RandomMaster.powerOut > 0)
            {
                if (perUse > 0)
                {
                    if (health)
                    {
                        // At full health a status replaces the price. Buy would also refuse, since
                        // it needs hp below max.
                        if (CanvasCont.hp >= Perks.maxHealth)
                        {
                            useText.text = "Health Full";
                        }
                        else
                        {
                            useText.text = "(E) HEAL (Costs £" + cost.ToString() + ")";
                        }
                    }

                    if (ammo)
                    {
                        if (Gun.ammo >= Perks.maxAmmo)
                        {
                            useText.text = "Ammo Full";
                        }
                        else
                        {
                            useText.text = "(E) refill AMMO (Costs £" + cost.ToString() + ")";
                        }
                    }

                    if(grenades)
                    {
                        useText.text = "(E) + 4 GRENADES (Costs £" + cost.ToString() + ")";
                    }

                    if(vents)
                    {
                        useText.text = "(E) block all VENTS (Costs £" + cost.ToString() + ")";
                    }
                }
                else
                {
                    // Sold out also turns off the light and blacks out the neons.
                    useText.text = "Sold Out";

                    light.intensity = 0;

                    foreach (GameObject neon in neons)
                    {
                        neon.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.black);
                    }
                }
            }
        }
        #endregion

        //press E to buy
        if (nearPlayer && RandomMaster.powerOut > 0 && Input.GetKeyDown(KeyCode.E))
        {
            // Update checks golds and stock before calling Buy, which checks them again together
            // with the service's own condition.
            if(CanvasCont.golds >= cost)
            {
                if(perUse > 0)
                {
                    Buy();
                }
            }
        }

        //turn off the light if no power
        if(RandomMaster.powerOut < 0)
        {
            foreach (GameObject neon in neons)
            {
                neon.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.black);
            }

            light.intensity = 0;

            // Only while powerOut is below zero: a nearby player sees a red No Power message. The
            // text colour goes back to white otherwise.
            if(nearPlayer)
            {
                useText.color = Color.red;
                useText.text = "No Power";
            }
           
        }
        else
        {
            useText.color = Color.white;
        }
    }

    void Buy()
    {
        if (perUse > 0)
        {
            if (CanvasCont.golds >= cost)
            {
                //if health is lost (obvs) and constricted by max health
                if (health)
                {
                    // Health charges only when something is missing, then fills to max. The price
                    // already includes the gap through extraCostage.
                    if (CanvasCont.hp < Perks.maxHealth)
                    {
                        AudioPlayer.buyPlay = 1;

                        CanvasCont.hp = Perks.maxHealth;
                        uses++;
                        StatPanel.moneys += cost;
                        CanvasCont.golds -= cost;

                        perUse -= 1;

                        // The values handed to CanvasCont differ by service: health uses 0.2 with
                        // panCol 2, and ammo uses 0.1 with 1.
                        CanvasCont.panTime = 0.2f;
                        CanvasCont.panCol = 2;
                    }
                }

                //ammo too lol (dead rails)
                if (ammo)
                {
                    if (Gun.ammo < Perks.maxAmmo)
                    {
                        AudioPlayer.buyPlay = 1;
                        Gun.ammo = Perks.maxAmmo;

                        StatPanel.moneys += cost;
                        CanvasCont.golds -= cost;
                        uses++;
                        perUse -= 1;

                        CanvasCont.panTime = 0.1f;
                        CanvasCont.panCol = 1;
                    }
                }

                //and grenades
                if(grenades)
                {
                    // Grenades have no fullness check and always add four.
                    AudioPlayer.buyPlay = 1;
                    Gun.grenades += 4;

                    CanvasCont.golds -= cost;

                    StatPanel.moneys += cost;
                    uses++;
                    perUse -= 1;
                }

                //and vents
                if(vents)
                {
                    AudioPlayer.buyPlay = 1;
                    StatPanel.ventClose++;
                    // A lifetime count of closed vents is saved to PlayerPrefs under vents.
                    PlayerPrefs.SetInt("vents", StatPanel.ventClose);
                    PlayerPrefs.Save();

                    CanvasCont.golds -= cost;

                    StatPanel.moneys += cost;

                    // Vents sell only once. Stock drops straight to zero, and the shared
                    // ventClosed keeps it there on every vent terminal.
                    perUse = 0;

                    RandomMaster.ventClosed = 1;
                }
            }
        }
    }

    /// <summary>
    /// Tracks whether a Player-tagged collider is inside the trigger, which gates the prompt text
    /// and the E purchase.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            nearPlayer = true;
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            nearPlayer = false;
        }
    }
}
