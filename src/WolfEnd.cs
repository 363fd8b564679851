using UnityEngine;

/// <summary>
/// Spawns one firework once the Ending text reaches 9 or more; done keeps it from firing again on
/// later frames.
/// </summary>
public class WolfEnd : MonoBehaviour {

    public GameObject ending;

    public GameObject firework;

    private bool done;

	// Use this for initialization
	void Start () {
        done = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (ending.GetComponent<Ending>().textNum >= 9 && !done)
        {
            Instantiate(firework, this.transform.position, Quaternion.identity);
            done = true;
        }
	}
}
