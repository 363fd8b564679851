using UnityEngine;

public class PerkLocker : MonoBehaviour {

	public int levelToUnlock;

	public GameObject blocker;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The blocker stays active until the displayed level reaches levelToUnlock.
		if (StatPanel.levelToDisplay < levelToUnlock) {
			blocker.SetActive (true);
		} else {
			blocker.SetActive (false);				
		}
	}
}
