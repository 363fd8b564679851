/*
 * A four-digit combination lock: Start picks a random current digit and answer digit, each 1 to 9,
 * for every slot, and Update shows both and compares them each frame. When all four match, the
 * result reads CORRECT and objectToHide slides toward a point 4.5 units along its up axis at a
 * random speed between 0.2 and 0.4 per second. LockScreenButton changes the current digits.
 */
using UnityEngine;
using UnityEngine.UI;


public class LockScreen : MonoBehaviour
{
	public int num1;
	public int num2;
	public int num3;
	public int num4;

	public Text num1T;
	public Text num2T;
	public Text num3T;
	public Text num4T;
	public Text result;

	public bool gotIt;

	public GameObject objectToHide;
	public Vector3 startPos;
	public Vector3 targetPos;
	bool gotPos;
	float posCheck;

	int num1A;
	int num2A;
	int num3A;
	int num4A;

	public Text answer;

	float openSpeed;

	// Use this for initialization
	void Start ()
	{
		openSpeed = Random.Range(0.2f, 0.4f);
		gotPos = false;
		posCheck = 1;
		// Integer Random.Range excludes the maximum, so each digit is 1 to 9, the same range
		// LockScreenButton wraps within.
		num1 = Random.Range(1, 10);
		num2 = Random.Range(1, 10);
		num3 = Random.Range(1, 10);
		num4 = Random.Range(1, 10);

		num1A = Random.Range(1, 10);
		num2A = Random.Range(1, 10);
		num3A = Random.Range(1, 10);
		num4A = Random.Range(1, 10);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (RandomMaster.reallyReady == true && objectToHide != null)
		{
			posCheck -= Time.deltaTime;
			if (posCheck <= 0)
			{
				objectToHide.SetActive(true);
				// The slide target is captured once, a second after the level is ready, so later
				// movement does not shift it.
				if (gotPos == false)
				{
					targetPos = objectToHide.transform.position;
					targetPos += objectToHide.transform.up * 4.5f;
					startPos = objectToHide.transform.position;
					gotPos = true;
				}
			}
		}

		if (objectToHide != null)
		{
			if (ShowGoldenPath.checker == 1)
			{
				objectToHide.SetActive(false);
			}
			else
			{
				objectToHide.SetActive(true);
			}
		}

		if (num1 == num1A && num2 == num2A && num3 == num3A && num4 == num4A)
		{
			gotIt = true;
		}
		else
		{
			gotIt = false;
		}

		answer.text = num1A.ToString() + num2A.ToString() + num3A.ToString() + num4A.ToString();

		num1T.text = num1.ToString();
		num2T.text = num2.ToString();
		num3T.text = num3.ToString();
		num4T.text = num4.ToString();

		if (gotIt == false)
		{
			result.color = Color.red;
			result.text = "INCORRECT";
		}
		else
		{
			result.color = Color.green;
			result.text = "CORRECT";
			float step = openSpeed * Time.deltaTime;
			if (objectToHide != null)
			{
				objectToHide.transform.position = Vector3.MoveTowards(objectToHide.transform.position, targetPos, step);
			}
		}
	}
}
