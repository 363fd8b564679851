/*
 * Keeps level-wide state in static fields that other scripts share, and runs the timers behind
 * them. Start sets power, lighting, fog, enemy limits and counters from the level and the
 * NextLevelCont choices. Update drains power, schedules spooky spells, cycles lightFlicker and,
 * once reallyReady is set, runs the start, gas and elite countdowns. In pampHell mode it forces
 * level 666 and sets reallyReady after one second.
 */
using UnityEngine;

public class RandomMaster : MonoBehaviour {

	public static float spooky;

	public static int enemyLimit;
	public static int currentEnemies;

	public bool pampHell;
	float pampTimer;
	public static bool hell;

	public static int ready;
	public static int rooms;

	public static int level;

	public static float startTime;

	public static float gasTime;

	public int fogCol;

	public static int vents;
	public static int ventClosed;

	public static bool reallyReady;

	public static bool failed;

	public static float eliteSpawn;
	public static int enemyObjective;
	
	public static float lightFlicker;
	public static float powerOut;

	public static bool ended;

	float spooker;

	// Use this for initialization
	void Start () {

		ended = false;

		// Uses the int overload, so the first spooky spell comes after 300 to 665 seconds.
		spooker = Random.Range (300, 666);

		if (NextLevelCont.extraSelect == 5) {
			powerOut = 25;
		} else {
			powerOut = 100;
		}
		lightFlicker = Random.Range(10,30);

		// For example, dif 2 at level 4 gives diffy 8 and a limit of 10. From level 10 on, the
		// limit is fixed at 20.
		int diffy = (Difficulty.dif*level);
		if(level < 10)
		{
			enemyLimit = 2+diffy;
		}
		else
		{
			enemyLimit = 20;
		}

		pampTimer = 1;
		reallyReady = false;
		failed = false;

		if (!pampHell) {

			if (NextLevelCont.extraSelect == 2) {
			
				RenderSettings.ambientIntensity = (0);
			
			} else {

				if (level < 5) {
					if (level == 1) {
						RenderSettings.ambientIntensity = (1.4f);
					} else {

						RenderSettings.ambientIntensity = (Random.Range (0.9f, 1.4f));
					}
				} else {
					RenderSettings.ambientIntensity = (Random.Range (0.1f, 1f));
				}
			}
		}
		else 
		{
			RenderSettings.ambientIntensity = (0.1f);
		}
		vents = 0;
		ventClosed = 0;

		rooms = 7 + NextLevelCont.length;
		ready = 0;

		startTime = 10;

		RenderSettings.fog = true;
		if (!pampHell) {

			if (NextLevelCont.extraSelect == 2) {
				RenderSettings.fogDensity = (0.1f);
			} else {
				
				RenderSettings.fogDensity = (Random.Range (0.03f, 0.04f));
			}
		}
		else
		{
			RenderSettings.fogDensity = (0.035f);
		}

		gasTime = 9999;

		eliteSpawn = 9999;

		fogCol = 1;
		if (!pampHell) {
			if (fogCol == 0) {
				RenderSettings.fogColor = (Color.gray);
			}
			if (fogCol == 1) {
				RenderSettings.fogColor = (Color.black);
			}
			if (fogCol == 2) {
				RenderSettings.fogColor = (Color.red);
			}
		}
		else
		{
			RenderSettings.fogColor = (Color.black);
		}
	}
	
	// Update is called once per frame
	void Update () {

		// While power lasts, a 2 to 6 second spooky spell fires each time spooker reaches zero,
		// twice as often from level 13. After power-out the clock runs three times faster and
		// rearms at 100 to 199 seconds.
		if (powerOut > 0) {
			if (level < 13) {
				spooker -= Time.deltaTime;
			} else {
				spooker -= Time.deltaTime * 2;
			}
			if (spooker <= 0) {
				spooky = Random.Range (2f, 6f);
				AudioPlayer.spookyPlay = 1;
				spooker = Random.Range (200, 666);
			}
		} else {
			spooker -= (Time.deltaTime * 3);
			if (spooker <= 0) {
				spooky = Random.Range (3f, 8f);
				AudioPlayer.spookyPlay = 1;
				spooker = Random.Range (100, 200);
			}
		}
		if (!reallyReady) {
			currentEnemies = 0;
		}

		// At 0.2 per second, the default 100 power lasts 500 seconds; at 0.4 it lasts 250 seconds.
		if (level < 6) {
			powerOut -= (Time.deltaTime * 0.2f);
		} else if (level < 12) {
			powerOut -= (Time.deltaTime * 0.3f);
		} else {
			powerOut -= (Time.deltaTime * 0.4f);
		}

		if (reallyReady) {
			lightFlicker -= (Time.deltaTime);
		}
		if (lightFlicker <= 0)
		{
			if(level > 8)
			    lightFlicker = Random.Range(1f,20f);
			else
			    lightFlicker = Random.Range(2f,30f);
		}
		if (spooky > 0) 
		{
			spooky -= Time.deltaTime;
		}


		hell = pampHell;



		if (!pampHell) {

			// eliteSpawn counts only while gasTime is positive, and gasTime counts only while
			// eliteSpawn is positive. So whichever reaches zero first freezes the other.
			if(reallyReady && level > 1)
			{
				if(gasTime > 0)
				{
					eliteSpawn -= Time.deltaTime;
				}
			}
			if(eliteSpawn > 0)
			{
				enemyObjective = 0;
			}
			if(reallyReady)
			{
				startTime -= Time.deltaTime;

				if(ventClosed == 0)
				{
					if(level > 1)
					{
						if(eliteSpawn > 0)
						{
							gasTime -= Time.deltaTime;
						}
					}
				}
				else
				{
					// Closing any vent pins gasTime at 999 every frame, which halts its countdown.
					gasTime = 999;
				}

			}
			else
			{
				startTime = 10;
			}

		} else {
			
			level = 666;
			pampTimer -= Time.deltaTime;
			if (pampTimer <= 0) {
				reallyReady = true;
			}

		}
	}
}
