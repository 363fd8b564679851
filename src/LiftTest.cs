/*
 * Moves a platform between its start position and a point 5 units along its up axis at 1 unit per
 * second, flipping direction every 6 seconds. At that speed it arrives after 5 s and rests about 1
 * s before turning back.
 */
using UnityEngine;

public class LiftTest : MonoBehaviour
{
	public Vector3 startPos;
	public Vector3 targetPos;
	public GameObject player;
	public bool playerOnMe;
	bool down;
	float timer = 6.0f;

	// Use this for initialization
	void Start ()
	{
		targetPos = transform.position;
		targetPos += transform.up * 5;
		startPos = transform.position;
	}
	
	// Update is called once per frame
	void Update ()
	{
		timer -= Time.deltaTime;
		if (timer <= 0)
		{
			down = !down;
			timer = 6.0f;
		}
		if (down == false)
		{
			float step = 1f * Time.deltaTime;
			transform.position = Vector3.MoveTowards(transform.position, targetPos, step);
		}
		else
		{
			float step = 1f * Time.deltaTime;
			transform.position = Vector3.MoveTowards(transform.position, startPos, step);
		}

		if (player == null)
		{
			player = GameObject.FindGameObjectWithTag("Player");
		}
	}
}
