/*
 * Runs the next-level choice panel and the scene reload that follows. Start resets the shared
 * statics and rolls which side, if any, needs a keycard. Update enables the buttons and labels
 * from CanvasCont.keycard, and shows the panel and loading screen from the static showing and
 * selected flags, which other scripts set. Once selected is true, FixedUpdate counts loading down
 * and reloads the active scene. Left and Right only take the keycard, and Hub also asks for a
 * return to the hub.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NextLevelCont : MonoBehaviour
{
    public static int extraSelect;
    public static int length;
    public GameObject panel;
    public GameObject loadPan;
    public Text whereToText;
    public Text clearText;
    public static bool showing;
    public GameObject hubBut;
    public static float loading;
    public static bool selected;
    public int keycard;
    public Button left;
    public Button right;
    public Text leftKeycard;
    public Text rightKeycard;

    public static bool completed;
    public static bool goneLeft;
    public static int mapMaker;

    public Text keycards;
    int op1extra;
    int op2extra;
    // Start is called before the first frame update
    void Start()
    {
        goneLeft = false;
        completed = false;
        mapMaker = 0;
        loading = 1f;
        selected = false;
        showing = false;
        // 0 leaves both sides free, 1 locks the left and 2 locks the right.
        keycard = Random.Range(0, 3);
    }


    // Update is called once per frame
    void FixedUpdate()
    {
        if(selected)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so the 1-second loading value
            // lasts about one second of game time.
            loading -= Time.deltaTime;

            if (loading <= 0f)
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            }
        }
    }


    void Update()
    {
        keycards.text = "x " + CanvasCont.keycard.ToString();
        
        if(keycard == 0)
        {
            left.interactable = true;
            right.interactable = true;
            leftKeycard.text = string.Empty;
            rightKeycard.text = string.Empty;
        }

        if(keycard == 1)
        {
            // With no keycards, the locked button is disabled, so Left cannot take a card the
            // player does not have.
            if(CanvasCont.keycard <= 0)
            {
                leftKeycard.color = Color.red;
                leftKeycard.text = "(Keycard required)";
            }
            else
            {
                leftKeycard.color = new Color(1, 0.64f, 0);
                leftKeycard.text = "(-1 keycard)";
            }
            rightKeycard.text = string.Empty;
            if (CanvasCont.keycard > 0)
            {
                left.interactable = true;
            }
            else
            {
                left.interactable = false;
            }
            right.interactable = true;
        }

        if(keycard == 2)
        {
            leftKeycard.text = string.Empty;
            if (CanvasCont.keycard <= 0)
            {
                rightKeycard.color = Color.red;
                rightKeycard.text = "(Keycard required)";
            }
            else
            {
                rightKeycard.color = new Color(1, 0.64f, 0);
                rightKeycard.text = "-1 keycard";
            }
            if (CanvasCont.keycard > 0)
            {
                right.interactable = true;
            }
            else
            {
                right.interactable = false;
            }
            left.interactable = true;
        }

        panel.SetActive(showing);
        loadPan.SetActive(selected);

        // The hub button is hidden while an accepted mission is still unresolved, so the player
        // must choose a level.
        if (CurrentMission.active)
        {
            if (!CurrentMission.failed && !CurrentMission.complete)
            {
                hubBut.SetActive(false);
                whereToText.text = "Where to next?";
            }
            else
            {
                hubBut.SetActive(true);
                whereToText.text = string.Empty;
            }
        }
        else
        {
            hubBut.SetActive(true);
            whereToText.text = string.Empty;
        }
    }

    /// <summary>
    /// Takes one keycard only when the left side is the locked one and a card remains. It records
    /// no level choice.
    /// </summary>
    public void Left()
    {
        if (keycard == 1 && CanvasCont.keycard > 0)
        {
            CanvasCont.keycard--;
        }
    }

    public void Right()
    {
        if (keycard == 2 && CanvasCont.keycard > 0)
        {
            CanvasCont.keycard--;
        }
    }
    /// <summary>
    /// Setting selected starts the same one-second reload, this time with the hub return requested.
    /// </summary>
    public void Hub()
    {
        showing = false;
        selected = true;
        MenuTest.returnToHub = true;

    }

}
