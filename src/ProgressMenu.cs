using UnityEngine;

public class ProgressMenu : MonoBehaviour {

	public GameObject statsPan;
	public GameObject confirmBox;

	public static int menuUp;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Back()
	{
		// The pan codes 2 and 4 are read by MenuTest.
		MenuTest.panOpen = 2;
	}
	public void Restart()
	{
		MenuTest.panOpen = 4;
	}
}
