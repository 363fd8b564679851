/*
 * Runs the armoury screen. GunUp and GunDown cycle the static gun index through 0-5, and each
 * Update writes that gun's fixed stats into the static fields and into the UI texts and sliders.
 * Guns above StatPanel.levelToDisplay show as locked, and index 0 shows an empty slot with no
 * select button. Primary and Secondary copy the shown index into the static loadout, and Save
 * writes both to PlayerPrefs and clears HubCanvas.armouryPanOpen. Start restores the saved
 * loadout, with gun 1 as primary and none as secondary by default.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Armoury : MonoBehaviour {

	public GameObject				lockPan;
	private Text					lockText;

	public static int				gun;
	public string					gunNameStr;
	public Text						gunName;
	public Text						damageT;
	public Text						rateT;
	public Text						heatT;
	public Text						critT;
	public Text						perkT;
	public Text						accT;
	public Slider					damageSlide;
	public Slider					rateSlide;
	public Slider					heatSlide;
	public Slider					critSlide;
	public Slider					accSlide;
	public static int				damage;
	public static float				rate;
	public static int				heat;
	public static int				crit;
	public static float				acc;
	public static bool				homing;
	private float					accDisplay;

	public GameObject				select;

	public static int				primary;
	public static int				secondary;
	public Text priGun;
	public Text secGun;

	public List <string>			gunNames;

	
	
	void Start ()
	{
		lockText = lockPan.GetComponentInChildren<Text> ();

		if (PlayerPrefs.HasKey ("primary"))
			primary = PlayerPrefs.GetInt ("primary");
		else
			primary = 1;

		if (PlayerPrefs.HasKey ("secondary"))
			secondary = PlayerPrefs.GetInt ("secondary");
		else
			secondary = 0;

		gun = 1;

		// These start values are overwritten by the per-gun table on the first Update (gun 1 uses
		// damage 8).
		damage	= 10;
		rate	= 3f;
		heat	= 12;
		crit	= 10;
		acc	= 4f;

		damageSlide.maxValue	= 30;
		rateSlide.maxValue		= 6;
		heatSlide.maxValue		= 40;
		critSlide.maxValue		= 50;
		// The accuracy slider runs from -10 to 0 because it shows acc negated, so acc 4 plots at
		// -4.
		accSlide.maxValue		= 0;
		accSlide.minValue		= -10;

	}
	
	void Update ()
	{

		if (primary != 0) {
			// gunNames is indexed by gun number, so it needs an entry for every index from 0 to 5.
			priGun.text = gunNames [primary];
			priGun.color = Color.cyan;
		} else {
			// An empty primary leaves the label blank, while an empty secondary reads "None" in
			// red.
			priGun.text = string.Empty;
		}

		if (secondary != 0) {
			secGun.text = gunNames [secondary];
			secGun.color = Color.cyan;
		} else {
			secGun.text = "None";
			secGun.color = Color.red;
		}

			

		// accDisplay is taken from acc before this frame's per-gun values are written, so after a
		// switch the slider shows the previous gun's accuracy for one frame.
		accDisplay	= acc * -1f;		

		if (gun == 1)
		{
			damage	= 8;
			rate	= 3f;
			heat	= 12;
			crit	= 10;
			acc	= 4f;
			perkT.color	= Color.white;
			perkT.text	= "(NONE)";
		}

		if (gun == 2)
		{
			damage	= 26;
			rate	= 1f;
			heat	= 38;
			crit	= 30;
			acc	= 1f;
			perkT.color	= Color.cyan;
			perkT.text	= "+ FOCUS TIME";
		}

		if (gun == 3)
		{
			damage	= 5;
			rate	= 5f;
			heat	= 7;
			crit	= 5;
			acc	= 6f;
			perkT.color	= Color.white;
			perkT.text	= "+ MOVEMENT SPEED";
		}

		if (gun == 4)
		{
			damage	= 16;
			rate	= 2f;
			heat	= 21;
			crit	= 8;
			acc	= 2f;
			perkT.color	= Color.red;
			perkT.text	= "BURNING BULLETS";
		}

		if (gun == 5)
		{
			damage	= 9;
			rate	= 1.5f;
			heat	= 18;
			crit	= 16;
			acc	= 5f;
			perkT.color	= Color.red;
			perkT.text	= "BURNING BULLETS";
		}

		// Gun n needs rank n, and the lock text shows that same number.
		if (gun > StatPanel.levelToDisplay)
		{
			lockPan.SetActive (true);
			lockText.text				= "UNLOCKED AT RANK " + gun.ToString ();
			gunName.color				= Color.red;
			gunName.text				= "LOCKED!";
			select.SetActive			(false);
			damageT.text				= "LOCKED!";
			rateT.text					= "LOCKED!";
			heatT.text					= "LOCKED!";
			critT.text					= "LOCKED!";
			perkT.color					= Color.white;
			perkT.text					= "LOCKED!";
			accT.text					= "LOCKED!";
			damageSlide.value			= 0;
			rateSlide.value				= 0;
			heatSlide.value				= 0;
			critSlide.value				= 0;
			accSlide.value				= -10;
		}
		else
		{
			lockPan.SetActive (false);
			damageSlide.value			= damage;
			gunName.text				= gunNames[gun];
			rateSlide.value				= rate;
			heatSlide.value				= heat;
			critSlide.value				= crit;
			accSlide.value				= accDisplay;
			accT.text					= string.Empty;
			gunName.color				= Color.white;
			
			// Gun 5's damage reads with a multiplier, so 9 shows as "9 x 4".
			if (gun != 5)
				damageT.text				= damage.ToString ();
			else
				damageT.text				= damage.ToString () + " x 4";
			
			rateT.text					= rate.ToString () + "/s";
			heatT.text					= heat.ToString ();
			critT.text					= crit.ToString () + "%";
			
			
			
			// Index 0 matches none of the per-gun branches, so this block overrides the generic
			// writes, zeroes the static stats and hides select so the slot cannot be equipped.
			if (gun == 0)
			{
				damageSlide.value		= 0;
				rateSlide.value			= 0;
				heatSlide.value			= 0;
				critSlide.value			= 0;
				accSlide.value			= -10;
				gunName.text			= "COMING SOON";
				damage					= 0;
				rate					= 0;
				heat					= 0;
				crit					= 0;
				accDisplay				= 0;
				perkT.color					= Color.white;
				perkT.text				= string.Empty;
				select.SetActive		(false);
			}
			else
			{
				select.SetActive		(true);
			}
		}
	}

	public void Primary ()
	{
		primary		= gun;
	}

	public void Secondary ()
	{
		secondary		= gun;
	}


	public void Save ()
	{
		PlayerPrefs.SetInt ("primary", primary);
		PlayerPrefs.SetInt ("secondary", secondary);
		PlayerPrefs.Save ();
		HubCanvas.armouryPanOpen	= false;
	}

	public void GunUp ()
	{
		// Together with GunDown this wraps 5 to 0 and 0 to 5, so the empty slot sits between the
		// last gun and the first.
		if (gun < 5)
			gun ++;
		else
			gun = 0;

	}

	public void GunDown ()
	{
		if (gun > 0)
			gun --;
		else
			gun = 5;
	
	}
}
