/*
 * A boss-fight turret that acts only while BossTrigger.boss equals 1: it fires its bullet prefab
 * within 2 seconds of starting, then every 0.5 to 2 seconds, and explodes once hp reaches zero.
 * Each Bullet hit lowers its hp and the shared boss hp by one and raises the multiplier before
 * paying gold, so each hit pays at the new multiplier.
 */
using UnityEngine;

public class EnemyTurret : MonoBehaviour
{
    public GameObject bullet;
    public int hp;
    public GameObject explosion;

    private float timer;
    // Start is called before the first frame update
    void Start()
    {
        timer = Random.Range(0.0f, 2.0f);
    }

    // Update is called once per frame
    void Update()
    {
        if(BossTrigger.boss == 1)
        {
            timer -= Time.deltaTime;
            if(timer <= 0)
            {
                Instantiate(bullet, transform.position, transform.rotation);
                timer = Random.Range(0.5f, 2.0f);
            }
                
            // Hits still count while boss is not 1, but the turret is destroyed only once it is.
            if(hp <= 0)
            {
                Instantiate(explosion, transform.position, Quaternion.identity);
                Destroy(gameObject);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Bullet")
        {            
            CanvasCont.multi = CanvasCont.multi + Perks.multi;
            CanvasCont.hitMarkTimer = 0.1f;
            hp -= 1;
            BossTrigger.bossHp -= 1;
            CanvasCont.golds = CanvasCont.golds + CanvasCont.multi;
        }
    }
}
