using UnityEngine;

/// <summary>
/// Sits on the level's object tagged "Mission" and holds its bonus goals: the goal time in
/// seconds and the pamps and crawleys to collect.
/// </summary>
public class MissionStats : MonoBehaviour
{
    public int goalTime;
    public int pamps;
    public int crawley;
}
