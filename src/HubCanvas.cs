using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Hub UI for NPC dialogue, the perk, armoury and robot panels, and accepting, rerolling or
/// claiming missions.
/// </summary>
public class HubCanvas : MonoBehaviour
{
    //used to check if in hub or elsewhere (the canvas stays between scenes)
    public static bool hub;
    //actual dialogo
    public static string conv;

    //your reward for accepting a mission, or completing it
    public static string reward;

    //you are talking to an NPC
    public static bool talking;

    //just dialogue menus
    //used to show
    public GameObject talkPan;
    //for putting details in
    public Text talkText;
    public Text rewardText;

    //perk console stuff
    public GameObject perkPan;
    public static bool perkPanOpen;

    //same for the armoury
    public GameObject armouryPan;
    public static bool armouryPanOpen;

    //and yet again for the robot maker!
    public GameObject robotMakerPan;
    public static bool robotPanOpen;


    public Button mishBut;
    Text mishButText;

    //to let the missions know when theres a new one
    public static int newMission;

    bool rewarded;

    public static bool challenge;
    public GameObject backBut;
    public GameObject challengeBut;
    public GameObject challengePan;
    public static string chal;
    public Text chalText;


    public GameObject rerollBut;
    public Text rerollCostText;

    public static int rerollCost;

    // Start is called before the first frame update
    void Start()
    {
        rewarded = false;
        newMission = 0;
        mishButText = mishBut.GetComponentInChildren<Text>();
        talking = false;

        perkPanOpen = false;
        armouryPanOpen = false;
        robotPanOpen = false;
    }

    // Update is called once per frame
    void Update()
    {

        // Rerolls are paid in yourPamps, not in level golds.
        rerollCostText.text = rerollCost.ToString();

        //check if hub
        if (gameObject.active)
        {
            hub = true;
        }
        else
        {
            hub = false;
        }

        //are the pads on
        perkPan.SetActive(perkPanOpen);
        armouryPan.SetActive(armouryPanOpen);
        robotMakerPan.SetActive(robotPanOpen);

        //talking to an NPC
        talkPan.SetActive(talking);

        //other settings
        talkText.text = conv;
        chalText.text = chal;

        //if no mission accepted then show the accept/challenge buttons
        if(!CurrentMission.active)
        {
            if (!challenge)
            {
                challengeBut.SetActive(true);

                challengePan.SetActive(false);
            }
            else
            {
                challengeBut.SetActive(false);

                challengePan.SetActive(true);
            }
          

            mishButText.color = Color.cyan;
            rewardText.color = Color.white;
            mishButText.text = "Accept Mission";
            rewardText.text = reward;
            backBut.SetActive(true);
            mishBut.gameObject.SetActive(true);

            rerollBut.SetActive(true);
        }
        //or if the mission is active but not failed or completed then just return to talking to the NPC
        else if(CurrentMission.active && !CurrentMission.failed)
        {
            if(!CurrentMission.complete)
            {
                challengeBut.SetActive(false);

                mishButText.color = Color.white;
                rewardText.color = Color.white;
                mishButText.text = "Return";
                rewardText.text = reward;
                backBut.SetActive(true);
                mishBut.gameObject.SetActive(false);

                rerollBut.SetActive(true);
            }
            //or a reward to claim
            else
            {
                challengeBut.SetActive(false);

                mishButText.color = Color.cyan;
                rewardText.color = Color.cyan;
                mishButText.text = "Claim Reward";
                rewardText.text = reward;
                backBut.SetActive(false);
                mishBut.gameObject.SetActive(true);

                rerollBut.SetActive(false);
            }
        }
        //or a failed mission
        else
        {
            challengeBut.SetActive(false);

            mishButText.color = Color.red;
            rewardText.color = Color.red;

            mishButText.text = "Return";

            // A failed mission always shows 0 reward.
            rewardText.text = "0";

            backBut.SetActive(false);

            mishBut.gameObject.SetActive(true);

            rerollBut.SetActive(false);
        }
    }

    //call a new mission if the reroll button is pressed
    public void RerollMission()
    {
        // Nothing happens if you can't afford it. If you can, newMission asks for a new mission
        // and the talk closes.
        if(CanvasCont.yourPamps >= rerollCost)
        {
            newMission = 1;

            CanvasCont.yourPamps -= rerollCost;
            NPCTalk.talking = false;
        }
    }

    private void OnDisable()
    {
        hub = false;
    }

    //causes issues where the ui is turned on when it shouldnt be
    public void ClosePan()
    {
        perkPanOpen = false;
        armouryPanOpen = false;
        robotPanOpen = false;
    }

    //just close needing to do it twice
    public void SaveRobot()
    {
        ClosePan();
    }

    public void AddChallenge()
    {
        challenge = true;
    }

    public void AcceptMission()
    { 
        //accept
        if(!CurrentMission.active)
        {
            NPCTalk.talking = false;

            //activate the mission and transfer the targets and goals
            CurrentMission.active = true;
            rewarded = false;

            CurrentMission.target = NPCTalk.target;

            CurrentMission.goal = NPCTalk.goal;

            CurrentMission.floorGoal = NPCTalk.floorGoal;

            // The challenge goals are only copied if a challenge was added before accepting.
            if(challenge)
            {
                CurrentMission.chalTarget = NPCTalk.chalTarget;
                CurrentMission.chalGoal = NPCTalk.chalGoal;
                CurrentMission.chalCurrent = NPCTalk.chalGoal;
            }
        }
        //return to npc
        else if(CurrentMission.active && !CurrentMission.failed)
        {
            if (!CurrentMission.complete)
            {
                NPCTalk.talking = false;
            }
            //or get reward if complete
            else
            {
                NPCTalk.talking = false;
                newMission = 1;

                // rewarded stops a second claim from paying again. Accepting a mission resets it.
                if (!rewarded)
                {
                    CanvasCont.yourPamps += NPCTalk.reward;
                    rewarded = true;
                }
              
            }
        }
        else
        {
            NPCTalk.talking = false;
            newMission = 1;
        }
    }

    //just close and return the mission
    public void BackButton()
    {
        if (CurrentMission.active)
        {
            if (!CurrentMission.failed)
            {
                if (!CurrentMission.complete)
                {
                    NPCTalk.talking = false;
                }
                else
                {
                    NPCTalk.talking = false;
                }
            }
            else
            {
                NPCTalk.talking = false;

                //accept a new one if the clicked return
                newMission = 1;
            }
        }
        else
        {
            NPCTalk.talking = false;
        }
    }
}
