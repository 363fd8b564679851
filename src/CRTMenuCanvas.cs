using UnityEngine;

/// <summary>
/// Shows the logo only while no menu panel is open.
/// </summary>
public class CRTMenuCanvas : MonoBehaviour {

    public GameObject logo;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// panOpen 0 means the main menu is showing.
	if(MenuTest.panOpen == 0)
        {
            logo.SetActive(true);
        }
        else
        {
            logo.SetActive(false);
        }
	}
}
