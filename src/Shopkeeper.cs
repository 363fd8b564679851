/*
 * Runs a one-off trade with the player while the player is inside its trigger. Pressing E buys
 * `selling` parts for `cost` gold, and pressing R sells that many parts for the same gold. Either
 * trade sets sold, which hides the board and canvas and ends all further trades. Both amounts are
 * rolled once in Start and grow with RandomMaster.level.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shopkeeper : MonoBehaviour
{
    public GameObject sellBoard;
    private bool nearPlayer;
    public GameObject canvas;
    public GameObject prompt;
    public GameObject sellPrompt;
    private int selling;
    private int cost;
    public Text costText;
    public Text sellingText;
    private bool sold;

    // Start is called before the first frame update
    void Start()
    {
        // Random.Range with ints excludes the maximum, so the roll is 10 to 49. For example, at
        // level 3 a roll of 20 asks for 60 parts.
        selling = RandomMaster.level * Random.Range(10, 50);
        // A higher Perks.shop lowers the price. For example, level 2 with a roll of 600 and
        // Perks.shop 2 gives a cost of 600.
        cost = Mathf.RoundToInt(RandomMaster.level * Random.Range(500, 750) / Perks.shop);
    }

    // Update is called once per frame
    void Update()
    {
        if(!sold)
        {
            canvas.SetActive(nearPlayer);
            costText.text = "£" + cost.ToString();
            sellingText.text = selling.ToString();
            sellBoard.SetActive(true);
        }
        else
        {
            canvas.SetActive(false);
            sellBoard.SetActive(false);
        }
        // Each prompt appears only while the player can afford that side of the trade, and each
        // key works only while its prompt's condition holds.
        if(nearPlayer && !sold)
        {
            if(CanvasCont.golds >= cost)
            {
                prompt.SetActive(true);
                if(Input.GetKeyDown(KeyCode.E))
                {
                    Buy();
                }
            }
            else
            {
                prompt.SetActive(false);
            }
            if(CanvasCont.parts >= selling)
            {
                sellPrompt.SetActive(true);
                if (Input.GetKeyDown(KeyCode.R))
                {
                    Sell();
                }
            }
            else
            {
                sellPrompt.SetActive(false);
            }
        }
    }

    void Sell()
    {
        if(!sold)
        {
            // The affordability check is repeated here, so Sell does nothing unless the parts
            // still cover the amount.
            if (CanvasCont.parts >= selling)
            {
                AudioPlayer.buyPlay = 1;
                CanvasCont.golds += cost;
                CanvasCont.parts -= selling;
                sold = true;
            }
        }
    }

    void Buy()
    {
        if (!sold)
        {
            if (CanvasCont.golds >= cost)
            {
                AudioPlayer.buyPlay = 1;
                CanvasCont.golds -= cost;
                // Only buying adds to StatPanel.moneys. Selling leaves it unchanged.
                StatPanel.moneys += cost;
                CanvasCont.parts += selling;
                sold = true;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            nearPlayer = true;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            nearPlayer = false;
        }
    }
}
