using UnityEngine;

/// <summary>
/// The ending sequence; textNum is the index of the ending text now showing.
/// </summary>
public class Ending : MonoBehaviour
{
    public int textNum;
}
