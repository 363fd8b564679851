/*
 * Moves a flame projectile forward at 15 units per second for 1.5 seconds; on touching the player
 * it deals 20 to the shield, or to health once the shield is 0 or less.
 */
using UnityEngine;

public class FlamethrowerOuch : MonoBehaviour
{
    float hurtTime;
    float life = 1.5f;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        life -= 1 * Time.deltaTime;
        if (life <= 0)
        {
            Destroy(gameObject);
        }
        transform.Translate(Vector3.forward * Time.deltaTime * 15);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            hurtTime -= Time.deltaTime;
            if (hurtTime <= 0)
            {
                if (CanvasCont.shield <= 0)
                {
                    CanvasCont.hp -= 20;

                }
                else
                {
                    CanvasCont.shield -= 20;

                }
                // Only later trigger entries lower this again, by one frame's time each.
                hurtTime = 1;
                CanvasCont.panTime = 0.15f;
                CanvasCont.panCol = 3;
            }
        }
    }
}
