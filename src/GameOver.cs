/*
 * Runs the game-over screen. Each frame it frees the cursor, shows the mission outcome, raises the
 * stored best score and floor, writes the stats to PlayerPrefs and fills the result texts. Hub and
 * Menu are public actions that leave this screen. Hub counts an unreported active mission as
 * failed and sets the return-to-hub flag. Menu drops the mission, saves the same stats again and
 * loads the menu scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour
{

    public Text score;
    private float timer;

    public Text highScoreText;
    public Text newText;

    public Text enemies;
    public Text guardians;
    public Text floors;

    public Text mishEndText;

    public Text perksText;
    public Text rewardColletText;

    void Start()
    {
        timer = 5f;
    }
    
    void Update()
    {
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;

        // A failed mission shows red with no reward line, any other active mission shows green
        // with the hub reward hint, and no mission shows white.
        if (CurrentMission.active)
        {
            if (CurrentMission.failed)
            {
                mishEndText.color = Color.red;
                mishEndText.text = "Mission Failed";
                rewardColletText.text = string.Empty;
            }
            else
            {
                mishEndText.color = Color.green;
                mishEndText.text = "Mission Complete";
                rewardColletText.text = "(Collect reward at the hub)";
            }

            
        }
        else
        {
            mishEndText.color = Color.white;
            mishEndText.text = "No Mission";
            rewardColletText.text = string.Empty;
            
        }
        

        // The records only ever rise, and a run with RandomMaster.hell true never updates the
        // highest floor.
        if (CanvasCont.score > StatPanel.highestScore)
        {
            StatPanel.highestScore = CanvasCont.score;
        }
        if (!RandomMaster.hell)
        {
            if (RandomMaster.level > StatPanel.highestFloor)
            {
                StatPanel.highestFloor = RandomMaster.level;
            }
        }

        // These writes repeat every frame while this screen runs, so PlayerPrefs holds the current
        // totals whichever button is pressed.
        PlayerPrefs.SetInt("money", StatPanel.moneys);
        PlayerPrefs.SetInt("highfloor", StatPanel.highestFloor);
        PlayerPrefs.SetInt("high", StatPanel.highestScore);
        PlayerPrefs.SetInt("repairs", StatPanel.turrets);
        PlayerPrefs.SetInt("floors", StatPanel.floors);
        PlayerPrefs.SetInt("pamps", CanvasCont.yourPamps);
        PlayerPrefs.SetInt("kills", StatPanel.kills);
        PlayerPrefs.Save();

        perksText.text = MenuTest.perks.ToString();

        score.text = CanvasCont.score.ToString();
        highScoreText.text = StatPanel.highestScore.ToString();

        enemies.text = MenuTest.enemies.ToString();
        guardians.text = MenuTest.guardians.ToString();
        floors.text = MenuTest.floors.ToString();

        // The best was just raised to at least the score, so equality means this run set or tied
        // it. For example, a score of 1200 over an old best of 900 shows NEW!.
        if (CanvasCont.score == StatPanel.highestScore)
        {
            newText.text = "NEW!";
        }
        else
        {
            newText.text = string.Empty;
        }
    }

    void LateUpdate()
    {
        // LateUpdate runs after every Update of the frame, so this reapplies the free cursor after
        // any script that changed it during Update.
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }

    /// <summary>
    /// Counts an unfinished mission as failed if it leaves for the hub unreported; a completed one
    /// is already recorded, and mishStated makes the count happen once.
    /// </summary>
    public void Hub()
    {
        if (CurrentMission.active && !CurrentMission.failed)
        {
            if (!CurrentMission.mishStated)
            {
                HubMissionStats.failed++;
                PlayerPrefs.SetInt("failmish", HubMissionStats.failed);
                CurrentMission.mishStated = true;
                PlayerPrefs.Save();
            }
        }
        // The flag is set whether or not a failure was counted above.
        MenuTest.returnToHub = true;
    }

    public void Menu()
    {
        
        // Unlike Hub, leaving for the menu clears the mission without adding to the failed count.
        CurrentMission.active = false;

        if (CanvasCont.score > StatPanel.highestScore)
        {
            StatPanel.highestScore = CanvasCont.score;
        }
        if (!RandomMaster.hell)
        {
            if (RandomMaster.level > StatPanel.highestFloor)
            {
                StatPanel.highestFloor = RandomMaster.level;
            }
        }

        PlayerPrefs.SetInt("money", StatPanel.moneys);
        PlayerPrefs.SetInt("highfloor", StatPanel.highestFloor);
        PlayerPrefs.SetInt("high", StatPanel.highestScore);
        PlayerPrefs.SetInt("repairs", StatPanel.turrets);
        PlayerPrefs.SetInt("floors", StatPanel.floors);
        PlayerPrefs.SetInt("pamps", CanvasCont.yourPamps);
        PlayerPrefs.SetInt("kills", StatPanel.kills);
        PlayerPrefs.Save();
        // MenuTest.menu is set before LoadScene replaces this scene.
        MenuTest.menu = 1;
        SceneManager.LoadScene("menu");
    }
}
