/*
 * Slides objectToHide 4.5 units along its own up axis while a linked PowerCube is powered. After
 * RandomMaster.reallyReady is set, one second passes before the object is shown and its start and
 * target are recorded. Only then can it move.
 */
using UnityEngine;

public class PowerDoor : MonoBehaviour {

	public GameObject powerCube;
	bool powered;

	public GameObject objectToHide;

	public Vector3 startPos;
	public Vector3 targetPos;

	bool gotPos;

	float posCheck;

	float openSpeed;

	// Use this for initialization
	void Start () {

		// At 0.2 to 0.4 units per second, the 4.5-unit travel takes roughly 11 to 23 seconds.
		openSpeed = Random.Range (0.2f, 0.4f);
		gotPos = false;
		posCheck = 1f;
		
	}
	
	// Update is called once per frame
	void Update () {

		if (RandomMaster.reallyReady && objectToHide != null) 
		{
			posCheck -= Time.deltaTime;
			if (posCheck <= 0) 
			{
				objectToHide.SetActive (true);

				if (!gotPos) 
				{
					targetPos = objectToHide.transform.position;
					targetPos = targetPos + (objectToHide.transform.up * 4.5f);
					startPos = objectToHide.transform.position;
					gotPos = true;
				}
			}
		}

		// With no powerCube, powered keeps its last value, which starts as false.
		if (powerCube != null) 
		{
			PowerCube powerScript = powerCube.GetComponent<PowerCube> ();
			powered = powerScript.powered;
		}

		// Moves only once its start and target are recorded.
		if (powered && gotPos) 
		{

			float step = openSpeed * Time.deltaTime;
			// MoveTowards never passes targetPos, so the object stops there.
			objectToHide.transform.position = Vector3.MoveTowards (objectToHide.transform.position, targetPos, step);

		}
	
	}
}
