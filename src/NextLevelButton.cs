/*
 * One option card for the next level. At Start it rolls a length and a modifier code (warning),
 * and Update shows them on a slider and a coloured label. Select copies the choice into the static
 * NextLevelCont fields and hides the panel. The money modifier pays its bonus only when the card
 * is selected.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NextLevelButton : MonoBehaviour
{
    public int length;
    public int warning;
    public Text keycard;
    public Text warningText;
    public Slider lengthSlide;
    int moneyBonus;
    // Start is called before the first frame update
    void Start()
    {
        // For example, level 3 gives a bonus of 750.
        moneyBonus = RandomMaster.level * 250;
        // The integer range gives -4 to 4.
        length = Random.Range(-4, 5);
        // Below level 10, a code of 1 to 8 comes up 8 times in 20; from level 10 it comes up 8
        // times in 10. Codes 0 and 9 and above show no label.
        if (RandomMaster.level < 10)
        {
            warning = Random.Range(0, 20);
        }
        else
        {
            warning = Random.Range(0, 10);
        }
    }

    // Update is called once per frame
    void Update()
    {
        lengthSlide.value = length;
        if (warning == 1)
        {
            warningText.color = Color.red;
            warningText.text = "HIGH LEVELS OF PAMP GAS";
        }
        else if (warning == 2)
        {
            warningText.color = Color.red;
            warningText.text = "VERY DARK";
        }
        else if (warning == 3)
        {
            // Red 1, green 0.64 and blue 0 make an orange label.
            warningText.color = new Color(1, 0.64f, 0);
            warningText.text = "LOW GRAVITY";
        }
        else if (warning == 4)
        {
            warningText.color = Color.green;
            warningText.text = "HALF PRICE SHOPS";
        }
        else if (warning == 5)
        {
            warningText.color = new Color(1, 0.64f, 0);
            warningText.text = "LOW POWER";
        }
        else if (warning == 6)
        {
            warningText.color = Color.red;
            warningText.text = "ENEMIES HAVE DOUBLE HP";
        }
        else if (warning == 7)
        {
            warningText.color = Color.green;
            warningText.text = "ENEMIES HAVE HALF HP";
        }
        else if (warning == 8)
        {
            warningText.color = Color.yellow;
            warningText.text = "+ £" + moneyBonus.ToString();
        }
        else
        {
            warningText.text = string.Empty;
        }
    }



    /// <summary>
    /// Setting selected starts the loading countdown in NextLevelCont.FixedUpdate, which reloads
    /// the scene.
    /// </summary>
    public void Select()
    {
        NextLevelCont.selected = true;
        NextLevelCont.length = length;
        NextLevelCont.extraSelect = warning;
        NextLevelCont.showing = false;
        if(warning == 8)
        {
            CanvasCont.golds += moneyBonus;
        }
    }
}
