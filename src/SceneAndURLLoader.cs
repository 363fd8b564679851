/*
 * Loads scenes after first closing the pause menu, and opens URLs; MenuSceneLoader spawns the menu
 * UI prefab on Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class MenuSceneLoader : MonoBehaviour
{
    public GameObject menuUI;


    private GameObject m_Go;
    private void Awake()
    {

        if (m_Go == null)
        {
            m_Go = Instantiate(menuUI);
        }
    }

}

public class SceneAndURLLoader : MonoBehaviour {

    private PauseMenu m_PauseMenu;

    void Awake()
    { 
        // Needs a PauseMenu among its children, because SceneLoad calls MenuOff on it.
        m_PauseMenu = GetComponentInChildren<PauseMenu>();
    }

    public void SceneLoad(string sceneName)
    {
        m_PauseMenu.MenuOff();

        SceneManager.LoadScene(sceneName);
    }

    public void LoadURL(string url)
    {
        Application.OpenURL(url);
    }
}
