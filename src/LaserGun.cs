using UnityEngine;
using UnityEngine.AI;

public class LaserGun : MonoBehaviour
{
	public float fire;
	LineRenderer lr;
	Light light;
	public GameObject ouch;
	float timer;
	RaycastHit hit;
	public bool flame;

	// Use this for initialization
	void Start ()
	{
		lr = GetComponent<LineRenderer>();
		light = GetComponentInChildren<Light>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (flame == false)
		{
			// fire is remaining firing time in seconds, counted down here.
			if (fire > 0)
			{
				lr.enabled = true;
				light.enabled = true;
				fire -= Time.deltaTime;
				timer -= Time.deltaTime;
				// Every 0.2 s a damage object spawns at the object last hit by the ray, if any.
				if (timer <= 0 && hit.transform != null)
				{
					timer = 0.2f;
					Instantiate(ouch, hit.transform.position, Quaternion.identity);
				}
			}
			else
			{
				lr.enabled = false;
				light.enabled = false;
			}

			lr.SetPosition(0, light.transform.position);

			if (Physics.Raycast(light.transform.position, transform.forward, out hit))
			{
				if (hit.collider)
				{
					lr.SetPosition(1, hit.point);
				}
			}
			else
			{
				lr.SetPosition(1, light.transform.position + transform.forward * 5000);
			}
		}
		else
		{
			// In flame mode the flameGun fires instead of a beam being drawn.
			if (fire > 0)
			{
				fire -= Time.deltaTime;
				GetComponent<flameGun>().firing = true;
			}
			else
			{
				GetComponent<flameGun>().firing = false;
			}
		}
	}
}
