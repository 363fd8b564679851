/*
 * Loads completed and failed mission counts from PlayerPrefs, then each frame displays them with a
 * success percentage and writes them back about once a second. The counts are static, so changes
 * made elsewhere are saved on the next write.
 */
using UnityEngine;
using UnityEngine.UI;

public class HubMissionStats : MonoBehaviour
{
	public Text comp;
	public Text fail;
	public Text rate;
	public static int completed;
	public static int failed;
	public float percent;
	int totalMish;
	float saveTime;
	public float percWork;

	// Use this for initialization
	void Start ()
	{
		if (PlayerPrefs.HasKey("compmish"))
		{
			completed = PlayerPrefs.GetInt("compmish");
		}
		else
		{
			completed = 0;
		}

		if (PlayerPrefs.HasKey("failmish"))
		{
			failed = PlayerPrefs.GetInt("failmish");
		}
		else
		{
			failed = 0;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		StatPanel.completedMish = completed;
		saveTime -= Time.deltaTime;
		if (saveTime <= 0)
		{
			PlayerPrefs.SetInt("completedMish", StatPanel.completedMish);
			PlayerPrefs.SetInt("compmish", completed);
			PlayerPrefs.SetInt("failmish", failed);
			PlayerPrefs.Save();
			saveTime = 1.0f;
		}
		totalMish = completed + failed;
		if (totalMish > 0)
		{
			// Example: 3 completed and 1 failed give percWork 25 and percent 75.0; the guard
			// avoids dividing by zero when no missions exist.
			percWork = 100f / totalMish;
			percent = percWork * completed;
		}
		comp.text = completed.ToString();
		fail.text = failed.ToString();
		if (totalMish > 0)
		{
			rate.text = "("+percent.ToString("F1") + "% success rate)";
		}
		else
		{
			rate.text = string.Empty;
		}
	}
}
