/*
 * Lets the player plant an explosive by holding E inside its trigger, which spends a grenade.
 * Three seconds later it spawns rubble and a pamp and removes itself. Only one in three instances
 * survives its first Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class RawPamps : MonoBehaviour {

	public Text prompt;
	public Slider progressSlider;

	bool active;
	float timer;

	bool nearPlayer;
	public GameObject pamp;

	public GameObject rubble;

	int notHere;

	bool armed;
	float explodeTimer;

	// Use this for initialization
	void Start () {

		explodeTimer = 3;

		// Gives 0, 1 or 2. Any nonzero value destroys the object at the end of its first frame.
		notHere = Random.Range(0,3);

	}
	
	// Update is called once per frame
	void Update () {
	
		if (notHere != 0) 
		{
			Destroy(this.gameObject);
		}



		if (!armed) {

			if (nearPlayer) {

				if (Gun.grenades > 0) {

					if (Input.GetKey (KeyCode.E)) {
			
						prompt.text = (string.Empty);
						active = true;

						// Progress grows by deltaTime times a random 0 to 20, about 10 per second
						// on average. A full 100 therefore takes around ten seconds of holding,
						// and letting go drains it at 25 per second.
						timer += Time.deltaTime * Random.Range (0f, 20f);


					} else {

						prompt.color = Color.white;

						prompt.text = ("(HOLD E) PLANT EXPLOSIVE");


						active = false;

						if (timer > 0) {
							timer -= Time.deltaTime * 25;
						}
					}
				} else {
					prompt.color = Color.white;
					
					prompt.text = (string.Empty);
					
					
					active = false;
					
					if (timer > 0) {
						timer -= Time.deltaTime * 25;
					}
				}
			} else {
				prompt.text = (string.Empty);

				if (timer > 0) {
					timer -= Time.deltaTime * 25;
				}
			}


			if (timer > 0) {
				progressSlider.value = timer;

				// The slider's range matches the 100 that arms the explosive below.
				progressSlider.maxValue = 100;

				progressSlider.gameObject.SetActive (true);

			} else {
				progressSlider.gameObject.SetActive (false);
			}

		} else {
			
			progressSlider.gameObject.SetActive (false);

			prompt.color = Color.red;

			prompt.text = "STAND BACK";

			explodeTimer -= Time.deltaTime;

			if(explodeTimer <= 0)
			{
				Instantiate(rubble,transform.position,transform.rotation);
				Instantiate(pamp,transform.position, Quaternion.identity);
				Destroy(this.gameObject);
			}

		}

		// This runs after the branch above, so arming happens in the same frame progress reaches
		// 100.
		if (timer >= 100 && !armed) {
			if(Gun.grenades > 0)
			Gun.grenades--;
			armed = true;
		}
	}

	void OnTriggerEnter(Collider other)
	{

		if (other.tag == ("Player")) {
			nearPlayer = true;
		}

	}
	void OnTriggerExit(Collider other)
	{
		
		if (other.tag == ("Player")) {
			nearPlayer = false;
		}
	
	}
}
