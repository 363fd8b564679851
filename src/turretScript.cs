/*
 * Runs a repairable turret. Each frame it finds the nearest object tagged Enemy and treats it as a
 * target when it is closer than 22 units. The turret then flickers a broken light, swivels idly,
 * or aims and fires bullets. A player inside its trigger sees a fix prompt and can pay parts with
 * E to activate it. After combat, the swivel turns back toward its starting heading for up to
 * three seconds.
 */
using UnityEngine;
using UnityEngine.UI;
public class turretScript : MonoBehaviour {

    public Text text;
    int cost;
    bool nearPlayer;
    bool active;

    public SphereCollider buyCol;

    public GameObject swiv;

    public GameObject enemy;

    public GameObject partIcon;
    public Text costText;
    public Light light;

    Canvas canvas;

    float turnTimer;
    float turnSpeed;
    /// <summary>
    /// Maximum turn in radians per second, passed to Vector3.RotateTowards both when aiming and
    /// when resetting.
    /// </summary>
    float turn = 2f;

    bool fighting;
    float distanceToEnemy;
    float reloading;

    public GameObject bullet;
    public Transform fireFrom;

    AudioSource aud;

    float brokeLight;
    bool brokeLightOn;

    int randomExplode;
    float menuRate;

    public bool deployable;
    int explodeChance;

    /// <summary>
    /// Swivel forward direction after its random starting yaw, scaled by 10; ResetRotation turns
    /// back toward it.
    /// </summary>
    Vector3 startLook;

    /// <summary>
    /// True when no return turn is pending; DoFight clears it and restarts resetTimer at 3 seconds.
    /// </summary>
    bool reset;
    float resetTimer;
    // Use this for initialization
    void Start () {
          if (partIcon == null)
          {
              Destroy(gameObject);
        }
          reset = true;
          resetTimer = 3f;
        aud = GetComponent<AudioSource>();
        canvas = text.GetComponentInParent<Canvas>();
        active = false;
        // Integer Random.Range excludes the maximum, so turnTimer starts at 0 to 5 and turnSpeed
        // at -30 to 29.
        turnTimer = Random.Range(0, 6);
        turnSpeed = Random.Range(-30, 30);
        Vector3 tempRot = transform.eulerAngles;
        tempRot.y = Random.Range(0f, 360f);
        swiv.transform.eulerAngles = tempRot;
        brokeLightOn = false;
        startLook = swiv.transform.forward * 10;
    }
	
	// Update is called once per frame
	void Update () {
        if (partIcon == null)
        {
            Destroy(gameObject);
        }
        if (deployable) {
            active = true;
        }

        // Switches off the raycaster of the canvas holding the prompt text whenever it is found
        // enabled.
        if (canvas.GetComponent<GraphicRaycaster>().enabled)
        {
            canvas.GetComponent<GraphicRaycaster>().enabled = false;
        }
        // Percentage compared against the 0 to 100 roll in Fire.
        explodeChance = Perks.explode + UpgradePan.explosive;
        if (UpgradePan.turretRate != 0)
        {
            // Example: UpgradePan.turretRate 4 gives menuRate 1, which takes one second off each
            // reload in DoFight.
            menuRate = UpgradePan.turretRate / 4f;
        }
        else {
            menuRate = 0f;
        }

        // Sets the enemy field. With no Enemy-tagged objects the field keeps its last value, and
        // Unity's == null is also true for a destroyed object.
        FindClosestEnemy();
        if (enemy != null)
        {
            distanceToEnemy = Vector3.Distance(transform.position, enemy.transform.position);
            if (distanceToEnemy < 22f)
            {
                fighting = true;
            }
            else
            {
                fighting = false;
                if (!reset)
                {
                    ResetRotation();
                }
            }
        }
        else {
            fighting = false;
            if (!reset)
            {
                ResetRotation();
            }
        }
        // Uses the lower multiplier when any slot equals 3. Example: level 4 and partPrice 2 give
        // 20 instead of 30.
        if (RobotMakerPan.t1 == 3 || RobotMakerPan.t2 == 3 || RobotMakerPan.t3 == 3)
        {
            cost = Mathf.RoundToInt((RandomMaster.level * 10) / Perks.partPrice);
        }
        else {
            cost = Mathf.RoundToInt((RandomMaster.level * 15) / Perks.partPrice);
        }
        
        if (nearPlayer)
        {
            if (RandomMaster.powerOut > 0)
            {
                if (!active)
                {
                    text.color = Color.white;
                    text.text = "Fix (E)";
                    costText.text = cost.ToString();
                    partIcon.SetActive(true);
                    // Buys only on the frame E goes down and parts cover the cost. The cost moves
                    // from parts into StatPanel.moneys.
                    if (Input.GetKeyDown(KeyCode.E) && (CanvasCont.parts >= cost))
                    {
                        if (CurrentMission.target == 3)
                        {
                            CurrentMission.current++;
                        }
                        AudioPlayer.interactPlay = 1;
                        StatPanel.turrets ++;
                        active = true;
                        CanvasCont.parts -= cost;
                        StatPanel.moneys += cost;
                    }
                }
                else
                {
                    partIcon.SetActive(false);
                    costText.text = string.Empty;
                    text.text = string.Empty;
                }
            }
            else
            {
                text.color = Color.red;
                text.text = "NO POWER";
            }
        }
        else
        {
            costText.text = string.Empty;
            text.text = string.Empty;
            partIcon.SetActive(false);
        }


        if (RandomMaster.powerOut > 0)
        {
            if (!active)
            {
                DoBrokeLight();
                light.color = Color.cyan;
            }
            else {
                // An active, powered turret uses a spot light: cyan while idle, red while
                // fighting.
                light.type = LightType.Spot;
                light.range = 25;
                light.intensity = 3f;
                if (!fighting)
                {
                    DoSwiv();
                    light.color = Color.cyan;
                }
                else
                {
                    light.color = Color.red;
                    DoFight();
                }
            }
           
        }
        else
        {

            DoBrokeLight();
            light.color = Color.red;
        }
    }

    public void ResetRotation() {
        // Called each non-fighting frame while reset is false. After three seconds of calls, reset
        // turns true and turning stops, even if the swivel is not yet aligned.
        resetTimer -= Time.deltaTime;
        float step = turn * Time.deltaTime;
        Vector3 newDir = Vector3.RotateTowards(swiv.transform.forward, startLook, step, 0.0F);
        swiv.transform.rotation = Quaternion.LookRotation(newDir);
        if (resetTimer <= 0) {
            reset = true;
        }
    }
    public GameObject FindClosestEnemy()
    {
        GameObject[] gos;
        gos = GameObject.FindGameObjectsWithTag("Enemy");
        GameObject closest = null;
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;
        foreach (GameObject go in gos)
        {
            Vector3 diff = go.transform.position - position;
            // Squared distances keep the same order as real distances without a square root.
            float curDistance = diff.sqrMagnitude;
            if (curDistance < distance)
            {
                closest = go;
                enemy = go;
                distance = curDistance;
            }
        }
        return closest;
    }
    void DoBrokeLight() {
        // Point light with range 10 that toggles between intensity 6 and 0 once per second.
        brokeLight -= Time.deltaTime;
        light.type = LightType.Point;
        light.range = 10;
        if (brokeLight <= 0) {
            brokeLightOn = !brokeLightOn;
            brokeLight = 1.0f;
            if (brokeLightOn)
            {
                light.intensity = 6;
            }
            else {
                light.intensity = 0;
            }
        }
    }

    void DoFight()
    {
        // Every fighting frame restarts the three-second return window used once fighting ends.
        reset = false;
        resetTimer = 3f;
        if (enemy != null)
        {
            Vector3 targetRotation = enemy.transform.position - swiv.transform.position;
            float step = turn * Time.deltaTime;
            Vector3 newDir = Vector3.RotateTowards(swiv.transform.forward, targetRotation, step, 0.0F);
            swiv.transform.rotation = Quaternion.LookRotation(newDir);
        }

        reloading -= Time.deltaTime;
        if (reloading <= 0)
        {
            Fire();
            // Example: with Perks.turretRate 0, a menuRate of 1 gives a 1-second reload. A
            // menuRate of 2 gives 0, which is not above 0.2, so 0.25 is used.
            if (2 + Perks.turretRate - menuRate > 0.2f)
            {
                reloading = 2 + Perks.turretRate - menuRate;
            }
            else {
                reloading = 0.25f;
            }
            
        }
    }

    void Fire() {
        // Rolls 0 to 100 inclusive. With explodeChance 10, rolls 0 to 9 explode, which is 10 of
        // 101 outcomes.
        randomExplode = Random.Range(0, 101);
        aud.Play();
        GameObject newShot = Instantiate(bullet, fireFrom.position, fireFrom.rotation);
        newShot.GetComponent<Bullet>().turret = true;
        if (randomExplode < explodeChance)
        {
            newShot.GetComponent<Bullet>().explosive = true;
        }
        else {
            newShot.GetComponent<Bullet>().explosive = false;
        }
        
        
    }
    void DoSwiv()
    {
        turnTimer -= Time.deltaTime;
        if (turnTimer <= 0)
        {
            // Speed becomes -150 to 120 degrees per second in steps of 30, held for 2 to 9 whole
            // seconds.
            turnSpeed = Random.Range(-5, 5) * 30;
            turnTimer = Random.Range(2, 10);
        }
        swiv.transform.Rotate(Vector3.up * Time.deltaTime * turnSpeed);
    }


    void OnTriggerEnter(Collider other)
    {
        // A Player-tagged collider entering or leaving any trigger on this object toggles
        // nearPlayer, which controls the prompt and the purchase.
        if (other.tag == "Player")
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
