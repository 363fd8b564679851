using UnityEngine;

public class LightFlicker : MonoBehaviour
{
	Light light;
	public int maxInt;
	public int minInt;
	float timer;

	// Use this for initialization
	void Start ()
	{
		light = GetComponent<Light>();
        timer = Random.Range(0f, 3f);
    }
	
	// Update is called once per frame
	void Update ()
	{
		timer -= Time.deltaTime;
		if (timer <= 0)
		{
            timer = Random.Range(0f, 3f);
            // The int Range excludes its maximum, so the +1 lets maxInt be chosen; changes come
            // every 0 to 3 s.
            light.intensity = Random.Range(minInt, maxInt + 1);
		}
	}
}
