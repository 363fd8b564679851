using UnityEngine;

/// <summary>
/// Flamethrower attachment of a laser attacker; LaserGun switches firing on and off in flame mode.
/// While firing it spawns a flame projectile from its own position and rotation every 0.1 seconds.
/// </summary>
public class flameGun : MonoBehaviour
{
    public bool firing;
    public GameObject flame;
    private float timer;

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        if (firing && timer <= 0)
        {
            timer = 0.1f;
            Instantiate(flame, transform.position, transform.rotation);
        }
    }
}
