/*
 * Runs a perk vending point in the world. While the player is inside its trigger and the floor has
 * power, pressing E pays a price in golds and starts a short countdown. When the countdown ends,
 * the station grants one perk drawn at random from 44. Update drives everything each frame: the
 * light, the countdown, the call to BuyPerk, the price and the prompt text. BuyPerk raises one
 * static on Perks, spawns a floating message and, when ChallengePan is free, fills its popup. The
 * static uses counter is shared by every station, so each purchase raises all prices.
 */
using UnityEngine;
using UnityEngine.UI;

public class perkStation : MonoBehaviour {
    //text
    public Text text;
    /// <summary>
    /// Found in Start from the label's parent and used there only to switch off its
    /// GraphicRaycaster.
    /// </summary>
    private Canvas canvas;
    //variables
    public int cost;
    /// <summary>
    /// Set and cleared by the trigger callbacks for colliders tagged "Player". It gates the prompt
    /// and the purchase, but not the stock check or the light.
    /// </summary>
    public bool nearPlayer;
    /// <summary>
    /// Index drawn in BuyPerk, from 0 to 43, that selects which perk branch runs.
    /// </summary>
    private int perk;
    /// <summary>
    /// Prefab instantiated at from.position for each granted perk. Its first child Text is
    /// recoloured and relabelled with the perk name.
    /// </summary>
    public GameObject message;
    /// <summary>
    /// Static, so it is shared by all stations. Each purchase anywhere adds 75 to every station's
    /// base price before the shop divisor.
    /// </summary>
    public static int uses;
    //materials
    public Renderer rend;
    /// <summary>
    /// Spawn point for the floating perk message.
    /// </summary>
    public Transform from;
    //shop
    private int maxUses;
    /// <summary>
    /// Purchases completed at this station. It rises only in BuyPerk, so a paid perk still counting
    /// down does not count toward selling out until it is granted.
    /// </summary>
    private int priUses;
    /// <summary>
    /// Drives the light in Update. It is set when priUses reaches maxUses and cleared whenever the
    /// buy prompt is shown.
    /// </summary>
    private bool soldOut;
    //lights
    private Light light;

    /// <summary>
    /// Countdown between payment and grant. It is set to 3 and falls at twice real time, so the
    /// wait is about 1.5 seconds.
    /// </summary>
    public float timer;
    /// <summary>
    /// True only between payment and BuyPerk, so that expiry of the countdown grants exactly one
    /// perk per payment.
    /// </summary>
    public bool bought;
    /// <summary>
    /// Rounded copy of timer shown as the countdown digit. For example, 2.4 shows 2 and 1.6 shows
    /// 2.
    /// </summary>
    private int timerDisplay;
    // Use this for initialization
    void Start () {
        // Assumes the label's parent carries a Canvas with a GraphicRaycaster. Disabling the
        // raycaster stops this canvas from taking part in UI pointer raycasts.
        canvas = text.transform.parent.GetComponent<Canvas>();
        canvas.GetComponent<GraphicRaycaster>().enabled = false;
        rend.material.color = Color.white;
        // Integer Random.Range excludes its maximum, so the roll is 1 to 3, plus Perks.shopStock,
        // then capped at level + 1. Example: roll 3 with shopStock 1 gives 4, and on level 2 the
        // cap cuts that to 3.
        maxUses = Random.Range(1, 4) + Perks.shopStock;
        if(maxUses > RandomMaster.level + 1){
            maxUses = RandomMaster.level + 1;
        }
        // Stock starts full. soldOut becomes true only once priUses catches up with maxUses.
        priUses = 0;
        soldOut = false;
        light = GetComponentInChildren<Light>();
    }
	
	// Update is called once per frame
    void Update()
    {
        // Retries the lookup each frame while the light is missing, so a child light that appears
        // after Start is still picked up. Each use below still null-checks it.
        if (light == null)
        {
            light = GetComponentInChildren<Light>();
        }
        // The light is lit at intensity 2 only with power on and stock left. With no power, or
        // when sold out, it is turned off.
        if (RandomMaster.powerOut > 0)
        {
            if (!soldOut)
            {
                if (light != null)
                {
                    light.intensity = 2;
                }
            }
            else
            {
                if (light != null)
                {
                    light.intensity = 0;
                }
            }
            
        }
        else
        {
            if (light != null)
            {
                light.intensity = 0;
            }
        }
        // Counts down at double speed. There is no clamp, so timer can end slightly below zero,
        // which the <= 0 test below accepts.
        if (timer > 0)
        {
            timer-=Time.deltaTime*2;
        }
        timerDisplay = Mathf.RoundToInt(timer);
        // Once a paid countdown ends, the perk is granted. BuyPerk clears bought, so this fires
        // once per payment. It runs before the stock check further down, so the new priUses is
        // counted in the same frame.
        if (timer <= 0)
        {
            if (bought)
            {
                BuyPerk();
            }
        }
        else if(timer < 0.5f){
            if (ChallengePan.perkShowing){
                ChallengePan.perkTimer = 0;
                    }
        }
        // Price is uses × 75 + level × 25, divided by the float Perks.shop and rounded. Example:
        // uses 2 and level 3 give 225; shop 1.0 keeps 225, while shop 1.5 gives 150. When
        // extraSelect is 4, the rounded int is halved with integer division, so 225 becomes 112.
        if (NextLevelCont.extraSelect == 4)
        {
            cost = Mathf.RoundToInt(Mathf.RoundToInt(uses * 75 + (RandomMaster.level * 25)) / Perks.shop)/2;
        }
        else{
            cost = Mathf.RoundToInt(Mathf.RoundToInt(uses * 75 + (RandomMaster.level * 25)) / Perks.shop);
        }
        // This check runs whether or not the player is near. When the player is away, the label is
        // cleared later in the same frame, so "Sold Out" stays visible only while the player is
        // close.
        if(priUses >= maxUses){
            if(text != null){
                text.GetComponent<Graphic>().color = Color.white;
                text.text = "Sold Out";
            }
            soldOut = true;
        }
        // Prompt and purchase handling happen only while the player is inside the trigger.
        if (nearPlayer == true)
        {
            // Without floor power, the station shows "No Power" in red and cannot sell.
            if (RandomMaster.powerOut > 0)
            {
                if (priUses < maxUses)
                {
                    // While a paid perk is pending, the label shows the red countdown. The buy
                    // branch is skipped until timer reaches 0, so a second purchase cannot start
                    // mid-countdown.
                    if (timer > 0)
                    {
                        //timer
                        text.GetComponent<Graphic>().color = Color.red;
                        text.text = timerDisplay.ToString("F0");
                    }
                    else
                    {
                        // Stock remains in this branch, so the flag is cleared and the light turns
                        // back on under power.
                        soldOut = false;
                        text.GetComponent<Graphic>().color = Color.white;
                        text.text = "(E) Buy ??? (£" + cost.ToString() + ")";
                        // GetKeyDown is true only on the frame E goes down, so holding the key
                        // buys once. Golds equal to the cost are enough.
                        if (Input.GetKeyDown("e") && CanvasCont.golds >= cost)
                        {
                            // Payment bookkeeping happens at the key press rather than at the
                            // grant: the perk counter, the purchase sound flag, the deduction, the
                            // money and upgrade stats, and the upgrade count saved under
                            // "upgrades".
                            MenuTest.perks++;
                            AudioPlayer.buyPlay = 1;
                            CanvasCont.golds -= cost;
                            StatPanel.moneys += cost;
                            StatPanel.upgrades++;
                            PlayerPrefs.SetInt("upgrades", StatPanel.upgrades);
                            PlayerPrefs.Save();
                            // Defers the actual perk to BuyPerk, which Update calls once the
                            // countdown reaches 0.
                            timer = 3;
                            bought = true;
                        }
                    }
                }
                else
                {
                    // Stock is exhausted, so the station reports "Sold Out" and keeps its light
                    // off.
                    text.GetComponent<Graphic>().color = Color.white;
                    text.text = "Sold Out";
                    soldOut = true;
                }
            }
            else
            {
                text.GetComponent<Graphic>().color = Color.red;
                text.text = "No Power";
            }
        }
        else
        {
            // Away from the player, a pending countdown keeps showing its digit in whatever colour
            // the label had last. Otherwise the label is blanked.
            if (timer > 0)
            {
                //timer
                text.text = timerDisplay.ToString("F0");
            }
            else if(text != null){
                // This also overwrites the "Sold Out" text written earlier in the same frame.
                text.text = string.Empty;
            }
        }
    }
    //collider stuff
    void OnTriggerEnter(Collider other)
    {
        // Only a collider tagged "Player" marks the station as near. Other colliders entering are
        // ignored.
        if (other.tag == "Player")
        {
            nearPlayer = true;
        }
    }
    //collider stuff
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            // Leaving hides the prompt on the next Update but does not cancel a paid countdown,
            // which still completes and grants the perk.
            nearPlayer = false;
        }
    }
    /// <summary>
    /// Updates the counters first, then runs a chain of separate if blocks. Because perk holds one
    /// value, exactly one block matches. Each block raises a Perks static, spawns the floating
    /// message, and fills ChallengePan only if no popup is showing.
    /// </summary>
    void BuyPerk()
    {
        bought = false;
        priUses++;
        // Integer Random.Range excludes 44, giving 0 to 43 with equal odds, one value per block
        // below. Adding a perk means raising the upper bound as well.
        perk = Random.Range(0, 44);
        // Bumping the shared counter here raises the next price at every station.
        uses++;
        if (perk == 0)
        {
            // Adds 2 or 3, since the upper bound of integer Random.Range is excluded.
            Perks.cool += Random.Range(2, 4);
            // The floating message appears for every perk, even when the popup fields below are
            // skipped.
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.cyan;
            perkMessage.GetComponentInChildren<Text>().text = "+ Gun Cooldown";
            // If a popup is already showing, the new perk's name and description are not written,
            // and only the floating message reports it.
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ Gun Cooldown";
                ChallengePan.textCol = Color.cyan;
                ChallengePan.perkCurrent = "Slightly increase the speed your gun cools down";
            }
        }
        if (perk == 1)
        {
            Perks.multi++;
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.cyan;
            perkMessage.GetComponentInChildren<Text>().text = "+ Multiplier";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ Multiplier";
                ChallengePan.textCol = Color.cyan;
                // The popup adds 1 to the stored multiplier, so multi 2 reads "+3 per kill".
                int current = Perks.multi + 1;
                ChallengePan.perkCurrent = "Current: +" + current.ToString() + " per kill";
            }
        }
        if (perk == 2)
        {
            Perks.ammo++;
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.yellow;
            perkMessage.GetComponentInChildren<Text>().text = "+ Ammo for kills";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ Ammo for kills";
                ChallengePan.textCol = Color.yellow;
                ChallengePan.perkCurrent = "Instantly get ammo when an enemy is killed. (Current: +" + Perks.ammo.ToString() + " per kill)";
            }
        }
        if (perk == 3)
        {
            // Perks.shop is the divisor in the price formula of Update, so raising it lowers every
            // later price.
            Perks.shop += 0.1f;
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.magenta;
            perkMessage.GetComponentInChildren<Text>().text = "- Shop Prices";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "- Shop Prices";
                ChallengePan.textCol = Color.magenta;
                // Shows the price as a percent of base. Shop 1.1 gives 90.9, printed as "91%".
                float current = 100 / Perks.shop;
                ChallengePan.perkCurrent = "Shop prices are reduced. (Current: " + current.ToString("F0") + "%)";
            }
        }
        if(perk == 4){
            // Adds 1 to 3 percentage points.
            Perks.explode += Random.Range(1, 4);
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.red;
            perkMessage.GetComponentInChildren<Text>().text = "+ Explosive Bullet Chance";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ Explosive Bullet Chance";
                ChallengePan.textCol = Color.red;
                // The shown chance combines this perk with UpgradePan.explosive.
                int current = Perks.explode + UpgradePan.explosive;
                ChallengePan.perkCurrent = "Chance a bullet will explode on impact. (Current: " + current.ToString() + "%)";
            }
        }
        if(perk == 5){
            // Adds a flat 25 each time. The popup shows the stored total.
            Perks.maxAmmo += 25;
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.yellow;
            perkMessage.GetComponentInChildren<Text>().text = "+ MAX AMMO";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ MAX AMMO";
                ChallengePan.textCol = Color.yellow;
                ChallengePan.perkCurrent = "You can carry extra ammo. (Current: " + Perks.maxAmmo.ToString() + ")";
            }
        }
        if(perk == 6){
            // Adds a flat 20 each time. The popup shows the stored total.
            Perks.maxHealth += 20;
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.green;
            perkMessage.GetComponentInChildren<Text>().text = "+ MAX HEALTH";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ MAX HEALTH";
                ChallengePan.textCol = Color.green;
                ChallengePan.perkCurrent = "Extra health. (Current: " + Perks.maxHealth.ToString() + ")";
            }
        }
        if(perk == 7){
            // Grows by 0.25 per draw.
            Perks.explodeRadius += 0.25f;
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.cyan;
            perkMessage.GetComponentInChildren<Text>().text = "+ Explosion Radius";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ explosion radius";
                ChallengePan.textCol = Color.cyan;
                // The shown radius is 3 plus the bonus, so a bonus of 0.5 reads "3.50".
                float current = 3 + Perks.explodeRadius;
                ChallengePan.perkCurrent = "Explosions have a larger radius. (Current: " + current.ToString("F2") + ")";
            }
        }
        if(perk == 8){
            // Adds 2 or 3 seconds.
            Perks.expodeBurn += Random.Range(2, 4);
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = new Color(1f, 0.64f, 0f);
            perkMessage.GetComponentInChildren<Text>().text = "+ BURN TIME";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ BURN TIME";
                ChallengePan.textCol = new Color(1f, 0.64f, 0f);
                ChallengePan.perkCurrent = "Explosions and bullets burn enemies for longer. (Current: " + Perks.expodeBurn.ToString() + " seconds)";
            }
        }
        if(perk == 9){
            // Adds 5 percentage points per draw.
            Perks.grenadeDrop += 5;
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.magenta;
            perkMessage.GetComponentInChildren<Text>().text = "+ Enemies Drop Grenades";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ Enemies Drop Grenades";
                ChallengePan.textCol = Color.magenta;
                ChallengePan.perkCurrent = "Chance enemies drop grenades when they are killed. (Current: " + Perks.grenadeDrop.ToString() + "%)";
            }
        }
        if(perk == 10){
            // Steps down by 0.25 only while above -1.5, so repeated draws stop lowering it there.
            // The message still appears when no change is made.
            if(Perks.turretRate > -1.5f){
                Perks.turretRate -= 0.25f;
            }
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.grey;
            perkMessage.GetComponentInChildren<Text>().text = "+ Turret Fire Rate";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ Turret Fire Rate";
                ChallengePan.textCol = Color.grey;
                // The shown reload time is 2 plus the offset, so -0.5 reads "1.5 seconds".
                float current = 2 + Perks.turretRate;
                ChallengePan.perkCurrent = "Increase the reload speed of all turrets. (Current: " + current.ToString() + " seconds)";
            }
        }
        if(perk == 11){
            // In this class, shopStock is read only in Start, so the extra stock reaches stations
            // whose Start runs after this purchase.
            Perks.shopStock++;
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.magenta;
            perkMessage.GetComponentInChildren<Text>().text = "+ Shop Stock";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ shop stock";
                ChallengePan.textCol = Color.magenta;
                ChallengePan.perkCurrent = "All shops now have extra items before selling out";
            }
        }
        if(perk == 12){
            // Adds 1 per draw.
            Perks.regen++;
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.green;
            perkMessage.GetComponentInChildren<Text>().text = "+ Health REGEN Speed";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ Health REGEN Speed";
                ChallengePan.textCol = Color.green;
                // The shown regeneration sums the upgrade panel value and the perk value.
                int current = UpgradePan.regen + Perks.regen;
                ChallengePan.perkCurrent = "Your health regenerates faster. (Current: +" + current.ToString() + " per second)";
            }
        }
        if(perk == 13){
            // Adds 3 to 9, since the upper bound is excluded.
            Perks.torchRange += Random.Range(3, 10);
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.white;
            perkMessage.GetComponentInChildren<Text>().text = "+ Torch Range";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ torch range";
                ChallengePan.textCol = Color.white;
                ChallengePan.perkCurrent = "Your torch is slightly brighter. That's really really really useful.";
            }
        }
        if(perk == 14){
            // Adds between 1 and the current level inclusive. For example, on level 3 the gain is
            // 1, 2 or 3.
            Perks.damage += Random.Range(1, RandomMaster.level+ 1);
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.red;
            perkMessage.GetComponentInChildren<Text>().text = "+ EXTRA DAMAGE";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ EXTRA DAMAGE";
                ChallengePan.textCol = Color.red;
                // The shown bonus combines perk damage with UpgradePan.damage.
                int current = Perks.damage + UpgradePan.damage;
                ChallengePan.perkCurrent = "You deal extra damage on top of your gun's base damage. (Current: Base Damage +" + current.ToString() + ")";
            }
        }
        if(perk == 15){
            // Adds 1 per draw. The popup shows the running total as a reduction.
            Perks.heat++;
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.yellow;
            perkMessage.GetComponentInChildren<Text>().text = "- Bullet Heat";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "- Bullet Heat";
                ChallengePan.textCol = Color.yellow;
                ChallengePan.perkCurrent = "Your bullets are less hot, making overheating happen less. (Current: -" + Perks.heat.ToString() + ")";
            }
        }
        if(perk == 16){
            // Adds 1 to 3 percentage points.
            Perks.crit += Random.Range(1, 4);
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.cyan;
            perkMessage.GetComponentInChildren<Text>().text = "+ CRITICAL CHANCE";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ CRITICAL CHANCE";
                ChallengePan.textCol = Color.cyan;
                ChallengePan.perkCurrent = "More chance of a critical hit, dealing double damage. (Current: +" + Perks.crit.ToString() + "%)";
            }
        }
        if(perk == 17){
            // Grows by 0.5 per draw.
            Perks.walkSpeed += 0.5f;
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.white;
            perkMessage.GetComponentInChildren<Text>().text = "+ Movement Speed";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ Movement Speed";
                ChallengePan.textCol = Color.white;
                // Shown speed is the bonus plus 8, so 1.0 reads "9.0".
                float current = Perks.walkSpeed + 8;
                ChallengePan.perkCurrent = "Move slightly faster. (Current: " + current.ToString("F1") + ")";
            }
        }
        if(perk == 18){
            // Grows by 0.5 per draw.
            Perks.jumpHeight += 0.5f;
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.white;
            perkMessage.GetComponentInChildren<Text>().text = "+ Jump Height";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ Jump Height";
                ChallengePan.textCol = Color.white;
                // Shown height is the bonus plus 6, so 0.5 reads "6.5".
                float current = Perks.jumpHeight + 6;
                ChallengePan.perkCurrent = "Jump slightly higher. (Current: " + current.ToString("F1") + ")";
            }
        }
        if(perk == 19){
            // Adds 2 per draw.
            Perks.focus += 2;
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.cyan;
            perkMessage.GetComponentInChildren<Text>().text = "+ Focus Time";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ Focus Time";
                ChallengePan.textCol = Color.cyan;
                // Shown duration is 10 plus the bonus, so 4 reads "14 seconds".
                int current = 10 + Perks.focus;
                ChallengePan.perkCurrent = "The focus ability lasts longer. (Current: " + current.ToString() + " seconds)";
            }
        }
        if(perk == 20){
            // Lowered by 1 only while above 1, so once it reaches 1 further draws leave it
            // unchanged but still show the message.
            if(Perks.quickExit > 1){
                Perks.quickExit--;
            }
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.yellow;
            perkMessage.GetComponentInChildren<Text>().text = "Quick Exit";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "Quick Exit";
                ChallengePan.textCol = Color.yellow;
                ChallengePan.perkCurrent = "You can leave a floor quicker. (Current: Floor Number x"+Perks.quickExit.ToString()+" seconds)";
            }
        }
        if(perk == 21){
            // The first draw of this perk switches burning on. Every later draw raises burnDamage
            // instead, with its own label.
            if(Perks.burning == 0){
                Perks.burning = 1;
                GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
                perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = new Color(1f, 0.64f, 0f);
                perkMessage.GetComponentInChildren<Text>().text = "BURNING BULLETS";
                if (!ChallengePan.perkShowing)
                {
                    ChallengePan.perkTimer = 4;
                    ChallengePan.perkName = "BURNING BULLETS";
                    ChallengePan.textCol = new Color(1f, 0.64f, 0f);
                    ChallengePan.perkCurrent = "Your bullets now burn enemies. Nice.";
                }
            }
            else{
                // Adds 1 per draw once burning is already on.
                Perks.burnDamage++;
                GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
                perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = new Color(1f, 0.64f, 0f);
                perkMessage.GetComponentInChildren<Text>().text = "+ BURNING DAMAGE";
                if (!ChallengePan.perkShowing)
                {
                    ChallengePan.perkTimer = 4;
                    ChallengePan.perkName = "+ BURNING DAMAGE";
                    ChallengePan.textCol = new Color(1f, 0.64f, 0f);
                    ChallengePan.perkCurrent = "Burning hurts enemies more! (Current: "+Perks.burnDamage+")";
                }
            }
        }
        if(perk == 22){
            // Adds 1 per draw.
            Perks.explodeProtect++;
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.green;
            perkMessage.GetComponentInChildren<Text>().text = "+ EXPLOSION PROTECTION";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ EXPLOSION PROTECTION";
                ChallengePan.textCol = Color.green;
                // Each point is shown as 10 percent, so 3 reads "-30% explosion damage".
                int current = Perks.explodeProtect*10;
                ChallengePan.perkCurrent = "Explosions hurt you slightly less. (Current: -" + current.ToString() + "% explosion damage)";
            }
            // Once the count reaches 10, the exProofs flag is stored and saved. Every later draw
            // of this perk writes the same value again.
            if(Perks.explodeProtect >= 10){
                StatPanel.exProofs = 1;
                        PlayerPrefs.SetInt("exproof", StatPanel.exProofs);
                        PlayerPrefs.Save();
            }
        }
        if(perk == 23){
            // Scales with the floor, so on level 4 the bonus grows by 40.
            Perks.explodeDamage += 10*RandomMaster.level;
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.red;
            perkMessage.GetComponentInChildren<Text>().text = "+ EXPLOSION DAMAGE";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ EXPLOSION DAMAGE";
                ChallengePan.textCol = Color.red;
                // The shown total adds the upgrade panel value to the perk value.
                int current = UpgradePan.explodeDam + Perks.explodeDamage;
                ChallengePan.perkCurrent = "Explosions do more damage to enemies. (Current: " + current.ToString() + ")";
            }
        }
        if(perk == 24){
            // Grows by 0.5 per draw.
            Perks.sprint += 0.5f;
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.white;
            perkMessage.GetComponentInChildren<Text>().text = "+ SPRINT SPEED";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ SPRINT SPEED";
                ChallengePan.textCol = Color.white;
                // Shown sprint speed stacks on walking speed plus 8. Sprint 0.5 with walk 1.0
                // reads "9.5".
                float current = Perks.sprint + Perks.walkSpeed + 8;
                ChallengePan.perkCurrent = "Sprint slightly faster (Current: "+current.ToString("F1")+")";
            }
        }
        if(perk == 25){
            // Adds 1 to 3 percentage points.
            Perks.stunChance += Random.Range(1, 4);
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.cyan;
            perkMessage.GetComponentInChildren<Text>().text = "+ ELECTRIC SHOCK CHANCE";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ ELECTRIC SHOCK CHANCE";
                ChallengePan.textCol = Color.cyan;
                ChallengePan.perkCurrent = "Chance your bullets will shock and stun enemies. (Current: " + Perks.stunChance.ToString() + "%)";
            }
        }
        if(perk == 26){
            // Adds 1 to 4 seconds, since the upper bound is excluded.
            Perks.stunTime += Random.Range(1, 5);
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.cyan;
            perkMessage.GetComponentInChildren<Text>().text = "+ STUN TIME";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ STUN TIME";
                ChallengePan.textCol = Color.cyan;
                ChallengePan.perkCurrent = "Electric shocks stun enemies for longer. (Current: " + Perks.stunTime.ToString() + " seconds)";
            }
        }
        if(perk == 27){
            // Adds 1 per draw.
            Perks.headBonus++;
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.red;
            perkMessage.GetComponentInChildren<Text>().text = "HEADHUNTER";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "HEADHUNTER";
                ChallengePan.textCol = Color.red;
                ChallengePan.perkCurrent = "Removing an enemy head temporarily increases your damage. (Current: + " + Perks.headBonus.ToString() + " damage per head)";
            }
        }
        if(perk == 28){
            // Adds 1 per draw.
            Perks.parts++;
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.grey;
            perkMessage.GetComponentInChildren<Text>().text = "SCAVENGER";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "SCAVENGER";
                ChallengePan.textCol = Color.grey;
                // Each point is shown as 20 percent, so 2 reads "+ 40%".
                int current = Perks.parts*20;
                ChallengePan.perkCurrent = "Scavenge more scrap parts from destroyed enemies. (Current: + " + current.ToString() + "%)";
            }
        }
        if(perk == 29){
            // Grows by 0.1 per draw.
            Perks.partPrice += 0.1f;
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.grey;
            perkMessage.GetComponentInChildren<Text>().text = "MECHANIC";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "MECHANIC";
                ChallengePan.textCol = Color.grey;
                // Shown as a percent of the base part cost. A value of 1.2 gives 83.3, printed as
                // "83%".
                float current = 100/Perks.partPrice;
                ChallengePan.perkCurrent = "Less scrap parts needed to repair turrets and droids. (Current: " + current.ToString("F0")+ "%)";
            }
        }
        if(perk == 30){
            // Grows by 0.1 per draw. The popup text carries no number.
            Perks.oxygen += 0.1f;
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.white;
            perkMessage.GetComponentInChildren<Text>().text = "+ OXYGEN TANK CAPACITY";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ OXYGEN TANK CAPACITY";
                ChallengePan.textCol = Color.white;
                ChallengePan.perkCurrent = "Oxygen tank capacity increased! Breathe underwater for slightly longer!";
            }
        }
        if(perk == 31){
            // Adds 1 per draw. The popup text carries no number.
            Perks.bounces++;
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.yellow;
            perkMessage.GetComponentInChildren<Text>().text = "+ RICOCHET";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ RICOCHET";
                ChallengePan.textCol = Color.yellow;
                ChallengePan.perkCurrent = "Chance your bullets will ricochet in a random direction.";
            }
        }
        if(perk == 32){
            // Adds 3 to 7 percentage points.
            Perks.grenBurn += Random.Range(3, 8);
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = new Color(1f, 0.64f, 0f);
            perkMessage.GetComponentInChildren<Text>().text = "+ GRENADE BURN CHANCE";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ GRENADE BURN CHANCE";
                ChallengePan.textCol = new Color(1f, 0.64f, 0f);
                ChallengePan.perkCurrent = "Chance your grenades will start a fire. (Current: " + Perks.grenBurn.ToString() + "%)";
            }
        }
        if(perk == 33){
            // Adds 3 to 7 percentage points.
            Perks.grenShock += Random.Range(3, 8);
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.cyan;
            perkMessage.GetComponentInChildren<Text>().text = "+ GRENADE SHOCK CHANCE";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ GRENADE SHOCK CHANCE";
                ChallengePan.textCol = Color.cyan;
                ChallengePan.perkCurrent = "Chance your grenades will shock and stun nearby enemies. (Current: " + Perks.grenShock.ToString() + "%)";
            }
        }
        if(perk == 34){
            // Adds 5 per draw.
            Perks.wage += 5;
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.yellow;
            perkMessage.GetComponentInChildren<Text>().text = "+ MINIMUM WAGE";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ MINIMUM WAGE";
                ChallengePan.textCol = Color.yellow;
                ChallengePan.perkCurrent = "Get a steady flow of money while the exit is unlocking. (Current: £" + Perks.wage.ToString() + " /s)";
            }
        }
        if(perk == 35){
            // Adds 10 per draw. The popup text carries no number.
            Perks.tempBonus += 10;
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.white;
            perkMessage.GetComponentInChildren<Text>().text = "+ TEMPORARY BONUS TIME";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ TEMPORARY BONUS TIME";
                ChallengePan.textCol = Color.white;
                ChallengePan.perkCurrent = "Temporary bonuses last longer!";
            }
        }
        if(perk == 36){
            // Grows by 0.2 per draw.
            Perks.gunRate += 0.2f;
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.yellow;
            perkMessage.GetComponentInChildren<Text>().text = "+ GUN FIRE RATE";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ GUN FIRE RATE";
                ChallengePan.textCol = Color.yellow;
                // One decimal keeps the shown rate readable, so a float sum near 0.6 prints as
                // "0.6".
                ChallengePan.perkCurrent = "Your gun shoots slightly faster! (Current: +"+Perks.gunRate.ToString("F1")+"/s)";
            }
        }
        if(perk == 37){
            // Grows by 0.25 per draw.
            Perks.gunDam += 0.25f;
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.red;
            perkMessage.GetComponentInChildren<Text>().text = "+ GUN BASE DAMAGE";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ GUN BASE DAMAGE";
                ChallengePan.textCol = Color.red;
                // Shown as a percent, so 0.5 reads "50%". It is printed without a format string.
                float current = Perks.gunDam*100;
                ChallengePan.perkCurrent = "Your gun deals more base damage! (Current: "+current.ToString()+"%)";
            }
        }
        if(perk == 38){
            // Adds 2 to 5 percentage points.
            Perks.homingBullet += Random.Range(2, 6);
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.cyan;
            perkMessage.GetComponentInChildren<Text>().text = "+ HOMING BULLET CHANCE";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ HOMING BULLET CHANCE";
                ChallengePan.textCol = Color.cyan;
                ChallengePan.perkCurrent = "Increased chance your bullets will follow enemies. (Current: " + Perks.homingBullet.ToString() + "%)";
            }
        }
        if(perk == 39){
            // Grows by 0.1 per draw.
            Perks.nocturnal += 0.1f;
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.grey;
            perkMessage.GetComponentInChildren<Text>().text = "+ NOCTURNAL DAMAGE";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ NOCTURNAL DAMAGE";
                ChallengePan.textCol = Color.grey;
                // Repeated float additions of 0.1 are not exact, so rounding the scaled value
                // keeps the shown percent a whole number such as 30.
                int current = Mathf.RoundToInt(Perks.nocturnal*100);
                ChallengePan.perkCurrent = "Increased Gun base damage when the floor power reaches 0% (Current: +" + current.ToString()+"% gun base damage)";
            }
        }
        if(perk == 40){
            // Adds 1 per draw.
            Perks.leech++;
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.green;
            perkMessage.GetComponentInChildren<Text>().text = "+ HEALTH LEECH";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ HEALTH LEECH";
                ChallengePan.textCol = Color.green;
                ChallengePan.perkCurrent = "Instantly receive health after eliminating an enemy. (Current: +" + Perks.leech.ToString()+" hp)";
            }
        }
        if(perk == 41){
            // Adds a flat 25 each time.
            Perks.shield += 25;
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.yellow;
            perkMessage.GetComponentInChildren<Text>().text = "+ SHIELD";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ SHIELD";
                ChallengePan.textCol = Color.yellow;
                ChallengePan.perkCurrent = "A recharging shield. (Current: +"+Perks.shield.ToString()+")";
            }
        }
        if(perk == 42){
            // Adds a flat 5 each time.
            Perks.turDam += 5;
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.grey;
            perkMessage.GetComponentInChildren<Text>().text = "+ Turret Damage";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ Turret Damage";
                ChallengePan.textCol = Color.grey;
                ChallengePan.perkCurrent = "Turrets deal more damage to enemies. (Current: " + Perks.turDam.ToString() + ")";
            }
        }
        if(perk == 43){
            // Adds 1 to 9, since the upper bound of integer Random.Range is excluded.
            Perks.hackSpeed += Random.Range(1,10);
            GameObject perkMessage = Instantiate(message, from.position, Quaternion.identity);
            perkMessage.GetComponentInChildren<Text>().GetComponent<Graphic>().color = Color.white;
            perkMessage.GetComponentInChildren<Text>().text = "+ Hacking Speed";
            if (!ChallengePan.perkShowing)
            {
                ChallengePan.perkTimer = 4;
                ChallengePan.perkName = "+ Hacking Speed";
                ChallengePan.textCol = Color.white;
                ChallengePan.perkCurrent = "Hack force field doors and terminals faster. (Current: -" + Perks.hackSpeed.ToString() + " seconds)";
            }
        }
    }
}
