/*
 * Handles mouse and keyboard input for a camera that throws physics balls and raycasts at force
 * fields. Update advances a cooldown timer, calls OnMouse, then adjusts hitPower with E and Q.
 * OnMouse spawns a spinning ball on a left click. While the right button is held and the cooldown
 * has elapsed, it passes the hit point and hitPower to a Forcefield_Mobile and plays a shield
 * sound there. OnGUI shows the controls and the current hitPower.
 */
using UnityEngine;

namespace AlteDex
{
	public class CameraGun_Mobile : MonoBehaviour 
	{

		public GameObject BallPrefab;
		public AudioSource[] ShieldHitSFX;
		float curTime;
		public float FireRate = 0.1f;
		private float hitPower;

		void OnGUI()
		{
			GUI.Label(new Rect(5, 5, Screen.width, Screen.height), "Left Mouse Button - Throw\nRight Mouse Button - Raycast hit\nQ, E Keys- Hit Power: " + hitPower.ToString());
		}

		void OnMouse()
		{
			if(Input.GetMouseButtonDown(0))
			{
				if(BallPrefab != null)
				{
					
					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					GameObject go = GameObject.Instantiate(BallPrefab, transform.position + transform.forward, Quaternion.identity);
					// VelocityChange ignores mass, so every ball leaves at 55 units per second
					// along the ray through the cursor, though it spawns one unit in front of this
					// transform.
					go.GetComponent<Rigidbody>().AddForce(ray.direction*55, ForceMode.VelocityChange);
					go.GetComponent<Rigidbody>().AddTorque(new Vector3(Random.Range(-20f, 20f), Random.Range(-20f, 20f), Random.Range(-20f, 20f)));
				}
				
			}
			// Let the mouse right button raycast to shield (example)
			if(Input.GetMouseButton(1) && curTime >= FireRate)
			{
				// Resetting to zero means that with FireRate 0.1 a held right button raycasts at
				// most about ten times a second.
				curTime = 0;
				
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray, out hit, 500))
				{
					Forcefield_Mobile ff = hit.transform.gameObject.GetComponent<Forcefield_Mobile>();
					if(ff!=null)
					{
						ff.OnHit(hit.point, hitPower);
						if(ShieldHitSFX.Length > 0)
						{
							
							// Up to ten random picks look for a source that is not playing; after
							// ten busy picks, the last unchecked pick is restarted anyway.
							int index = Random.Range(0, ShieldHitSFX.Length);
							// Snippet to find non-playing clip
							for(int i=0; i<10; i++)
							{
								if(!ShieldHitSFX[index].isPlaying)
								{
									break;
								}
								index = Random.Range(0, ShieldHitSFX.Length);
							}
							// The source is moved to the impact point so any 3D audio setting
							// places the sound there.
							ShieldHitSFX[index].transform.position = hit.point;
							ShieldHitSFX[index].Play();
						}
					}
				}
			}
		}


		void Update()
		{
			curTime += Time.deltaTime;
			// Call mouse functions
			OnMouse();

			if(Input.GetKey(KeyCode.E))
			{
				// hitPower changes by 0.1 per frame while a key is held, so the rate depends on
				// frame rate.
				hitPower += 0.1f;
			}
			else if(Input.GetKey(KeyCode.Q))
			{
				hitPower -= 0.1f;
			}

			
		}
	}
}
