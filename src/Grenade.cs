/*
 * A grenade that rolls its burn and shock perks on start, takes a fuse of 2.5 to 3.5 seconds and,
 * unless dropped, is thrown forward with extra push for half a second. Each frame it shows the
 * fire and shock visuals that match its rolls. It shows a warning canvas once under two seconds
 * remain and the player is within ten units. When the fuse ends it shakes the camera, spawns the
 * base explosion plus any fire or shock explosion, and destroys itself.
 */
using UnityEngine;

public class Grenade : MonoBehaviour
{

    public float timer;
    public GameObject explosion;
    public GameObject fireExplosion;
    public GameObject shockExplosion;
    public GameObject fireGren;
    public GameObject shockGren;
    private Rigidbody rb;
    private float forwardTimer;
    public bool dropped;
    public GameObject canvas;
    private Transform player;
    private float distanceToPlayer;

    public bool burner;
    public bool shocker;
    private int burnChance;
    private int shockChance;

    void Start()
    {
        // Integer Range(0, 101) yields 0 to 100, so a perk value of 25 succeeds on rolls 0 to 24,
        // a 25 in 101 chance.
        burnChance = Random.Range(0, 101);
        shockChance = Random.Range(0, 101);

        if (burnChance < Perks.grenBurn)
        {
            burner = true;
        }
        else
        {
            burner = false;
        }
        if (shockChance < Perks.grenShock)
        {
            shocker = true;
        }
        else
        {
            shocker = false;
        }

        // An object tagged Player must exist when the grenade spawns, since its distance is read
        // every frame.
        player = GameObject.FindGameObjectWithTag("Player").transform;
        rb = GetComponent<Rigidbody>();
        timer = Random.Range(2.5f, 3.5f);
        forwardTimer = 0.5f;
        if (!dropped)
        {
            // A dropped grenade gets no throw force here and none of the later push either.
            rb.AddForce(transform.forward * 750);
        }
    }

    void Update()
    {
        if (burner)
        {
            fireGren.SetActive(true);
        }
        else
        {
            fireGren.SetActive(false);
        }

        if (shocker)
        {
            shockGren.SetActive(true);
        }
        else
        {
            shockGren.SetActive(false);
        }

        distanceToPlayer = Vector3.Distance(transform.position, player.position);
        if (timer < 2f)
        {
            if (distanceToPlayer < 10f)
            {
                canvas.SetActive(true);
            }
            else
            {
                canvas.SetActive(false);
            }
        }
        else
        {
            canvas.SetActive(false);
        }
        timer -= Time.deltaTime;
        if (!dropped)
        {
            if (forwardTimer > 0)
            {
                forwardTimer -= Time.deltaTime;
                // This force is added once per frame for the first 0.5 seconds, so the total extra
                // push depends on how many frames that spans.
                rb.AddForce(transform.forward * 25);
            }
            
        }
        if (timer <= 0f)
        {
            CameraShake.shakeAmount = 0.3f;
            CameraShake.shakeDuration = 0.5f;
            Instantiate(explosion, transform.position, Quaternion.identity);
            if (burner)
            {
                Instantiate(fireExplosion, transform.position, Quaternion.identity);
            }
            if (shocker)
            {
                Instantiate(shockExplosion, transform.position, Quaternion.identity);
            }
            Destroy(gameObject);
        }
    }
}
