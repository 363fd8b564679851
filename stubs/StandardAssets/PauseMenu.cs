// Stand-in for Unity Standard Assets' sample PauseMenu (outside code, not in this repo): MenuOff only turns the menu's own object off.

using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    public void MenuOff()
    {
        gameObject.SetActive(false);
    }
}
