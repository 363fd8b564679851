using UnityEngine;

/// <summary>
/// Keeps the CRT effect following the settings flag.
/// </summary>
public class CRTToggle : MonoBehaviour {

    public CRTEffect effect;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Runs every frame, so changing the setting applies at once.
        effect.enabled = Settings.crtToggle;
	}
}
