/*
 * Bobs the object up and down by adding a sine offset each frame.
 */
using UnityEngine;

public class SphereHover : MonoBehaviour 
{
	public float Speed = 0.005f;
	public float Offset = 1.0f;

	void Update () 
	{
		transform.position += new Vector3(0.0f, Mathf.Sin(Time.time + Offset) * Speed, 0.0f);
	}
}
