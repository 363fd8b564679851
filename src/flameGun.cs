using UnityEngine;

/// <summary>
/// Flamethrower attachment of a laser attacker; LaserGun switches firing on and off in flame mode.
/// </summary>
public class flameGun : MonoBehaviour
{
    public bool firing;
}
