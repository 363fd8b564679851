/*
 * Toggles this object's renderer every frame from the selected armoury gun or, in display mode,
 * from the level shown on the stats panel.
 */
using UnityEngine;

public class ArmouryGun : MonoBehaviour 
{
	private Renderer rend;
	public int gun;
	public bool display;

	void Start () 
	{
		rend = GetComponent<Renderer> ();
	}
	
	void Update () 
	{
		if (!display) 
		{
			if (Armoury.gun != gun)  
			{
				rend.enabled = false;
			} 
			else if (!CanvasCont.carryFuelCell) 
			{
				rend.enabled = true;
			}
			else 
			{
				// Carrying a fuel cell hides even the selected gun.
				rend.enabled = false;
			}
		}
		else if (gun > StatPanel.levelToDisplay) 
		{
			rend.enabled = false;
		} 
		else 
		{
			rend.enabled = true;
		}
	}
}
