using UnityEngine;

namespace AdvancedProjectorShadersDemo
{
	public class DemoProjectorMove : MonoBehaviour
	{
		// Use this for initialization
		void Start ()
		{
	
		}
	
		// Update is called once per frame
		void Update ()
		{
			// Velocity follows a sine, so the projector bobs up and down around its start height
			// in world space.
			transform.Translate (0.0f, Mathf.Sin (Time.time * 3.1f) * 7.0f * Time.deltaTime, 0.0f, Space.World);
		}
	}
}
