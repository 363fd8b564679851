using UnityEngine;

namespace AdvancedProjectorShadersDemo
{
	public class DemoCameraRotate : MonoBehaviour
	{
		// Use this for initialization
		void Start ()
		{
	
		}
	
		// Update is called once per frame
		void Update () {
		// Spins about the Y axis at 17 degrees per second, independent of frame rate.
		transform.Rotate (0.0f, Time.deltaTime * 17.0f, 0.0f);
		}
	}
}
