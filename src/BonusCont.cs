/*
 * Shows the active temporary bonus. While the static timer is positive it counts down at four
 * units per second on a slider capped at Perks.tempBonus and labels the bonus type. Bonus 4 also
 * adds twice RandomMaster.level in gold every half second, so at level 3 it pays 6 gold, starting
 * at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusCont : MonoBehaviour {

	public Text text;
	public Slider slide;

	public static int				bonus;	//1 == double damage / 2 == double speed
	public static float				timer;
	private float			payTimer;
	
	// Use this for initialization
	void Start ()
	{

		bonus	= 0;
		timer	= 0;
		
	}
	
	// Update is called once per frame
	void Update ()
	{

		if (timer <= 0)
		{
			text.text = string.Empty;
			slide.gameObject.SetActive (false);
		}
		else
		{
			slide.gameObject.SetActive (true);

			timer -= Time.deltaTime * 4;

			slide.value = timer;

			slide.maxValue = Perks.tempBonus;

			if (bonus == 1) {
				text.text = "DOUBLE DAMAGE";
			}

			if (bonus == 2) {
				text.text = "DOUBLE SPEED";
			}

			if (bonus == 3) {
				text.text = "INVINCIBLE!";
			}

			if (bonus == 4) {

				text.text = "PAY DAY!";

				payTimer -= Time.deltaTime;

				if (payTimer <= 0f) {

					payTimer = 0.5f;

					CanvasCont.golds += (RandomMaster.level * 2);

				}
			}
		}
	
	}
}
