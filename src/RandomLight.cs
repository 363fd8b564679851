/*
 * Drives a light's intensity from RandomMaster's shared timers. Start picks a colour and a peak
 * intensity that shrinks on later levels; white lights are fixed at 1. Update raises or lowers
 * currentInt based on power, flicker and spooky state.
 */
using UnityEngine;

public class RandomLight : MonoBehaviour {

	public bool white;

	Light light;

	private int randColor;

	private float startIntense;

	float currentInt;
	float downSpeed;

	float flicker;

	bool spookyOn;


	// Use this for initialization
	void Start () {

		if (!white) {
			// The int overload excludes its max, so downSpeed is 1, 2 or 3 per second.
			downSpeed = Random.Range(1,4);
			light = GetComponent<Light> ();
			if (RandomMaster.level < 9f) {
				startIntense = Random.Range (0.5f, 2.4f);
			} else if (RandomMaster.level < 19f) {
				startIntense = Random.Range (0.25f, 2f);
			} else {
				startIntense = Random.Range (0, 1f);
			}

			// Gives 0 to 5. Both 3 and 4 map to white, so white comes up two times in six.
			randColor = Random.Range (0, 6);

			
			if (randColor == 0) {
				light.color = Color.cyan;
			}
			if (randColor == 1) {
				
				light.color = Color.red;
			} 
			if (randColor == 2) {
				
				light.color = Color.blue;
			} 
			if (randColor == 3 || randColor == 4) {
				
				light.color = Color.white;
			}
			if (randColor == 5) {
				
				light.color = Color.magenta;
			}

		} else {
			light = GetComponent<Light> ();
			downSpeed = Random.Range(1,4);
			light.color = Color.white;
			startIntense = 1;
		}

	}
	
	// Update is called once per frame
	void Update () {

		// Written before currentInt changes below, so the light shows the value from the previous
		// frame.
		light.intensity = currentInt;

		if (RandomMaster.spooky <= 0) {

			if (RandomMaster.powerOut > 0) {

				// Lights climb at 2 per second toward startIntense. They dim only while
				// lightFlicker is at or below 1, which is the last second before RandomMaster
				// resets it.
				if (RandomMaster.lightFlicker > 1) {
					if (currentInt < startIntense) {
						currentInt += Time.deltaTime * 2;
					}
				} else {
					currentInt -= Time.deltaTime * (downSpeed);
				}

			} else {
				if(currentInt > 0)
				{
					currentInt -= (Time.deltaTime*0.1f);
				}
			}

		} else {

			flicker -= Time.deltaTime;

			if(flicker <= 0)
			{
				flicker = Random.Range(0.1f,0.5f);
				spookyOn = !spookyOn;
			}
			if(spookyOn)
			{
			   currentInt = 1;
			}
			else
			{
			   currentInt = 0;
			}

		}

	}
}
