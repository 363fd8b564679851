using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Drop-down exit of a story level; activated is true while the drop to the next floor is under way.
/// The player entering its trigger loads the next scene in the build list.
/// </summary>
public class DownFloor : MonoBehaviour
{
    public static bool activated;

    void Start()
    {
        activated = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            activated = true;
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }

    void OnDestroy()
    {
        // The drop is over once this floor is gone, even where the next scene has no drop.
        activated = false;
    }
}
