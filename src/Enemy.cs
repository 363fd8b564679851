using UnityEngine;

/// <summary>
/// An enemy's stats, set by the spawn zone right after it is created: health, accuracy, attack
/// range and distance, fire rate range and speed, plus its ghost, objective, arena and headless
/// flags.
/// </summary>
public class Enemy : MonoBehaviour
{
    public float maxHealth;
    public float health;
    public float acc;
    public float range;
    public float distance;
    public float rateMin;
    public float rate;
    public float speed;
    public bool ghost;
    public bool objective;
    public bool arena;
    public bool headless;
}
