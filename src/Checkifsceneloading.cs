/*
 * Keeps a single loading overlay alive across scene loads and shows it while a level loads or an
 * exit, floor change or hub start is under way.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Checkifsceneloading : MonoBehaviour {

    public GameObject loadPan;
    /// <summary>
    /// Static, so it survives scene loads and marks whether the persistent copy exists.
    /// </summary>
    private static bool created = false;
    Scene scene;
    public static string sceneToLoad;

    public static bool loading;

    void Awake()
   {
        Debug.Log("Awake:" + SceneManager.GetActiveScene().name);
        // The first instance persists; copies in later scenes destroy themselves, leaving one
        // overlay.
        if (!created)
        {
            DontDestroyOnLoad(this.gameObject);
            created = true;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
   
	// Update is called once per frame
	void Update () {
		if(Application.isLoadingLevel || EndRandomy.leaving || DownFloor.activated || HubStarter.starting)
        {
            loadPan.SetActive(true);
            loading = true;
        }
        else
        {
            loadPan.SetActive(false);
            // The static loading flag mirrors the panel for other scripts.
            loading = false;
        }
	}
}
