/*
 * Shows the primary marker, the secondary marker and a light on the display object whose gun
 * number matches the armoury's static loadout. The light is on when either slot matches.
 */
using UnityEngine;

public class ArmourySelector : MonoBehaviour {

	public int			gun;

	public GameObject	pri;
	public GameObject	sec;
	public GameObject	light;
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
	{

		if (Armoury.primary == gun)
			pri.SetActive (true);
		else
			pri.SetActive (false);

		if (Armoury.secondary == gun)
			sec.SetActive (true);
		else
			sec.SetActive (false);

		if (Armoury.primary == gun || Armoury.secondary == gun)
			light.SetActive (true);
		else
			light.SetActive (false);

	}
}
