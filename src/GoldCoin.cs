/*
 * Coin pickup worth a level-scaled amount, recomputed every frame. The first player touch adds it
 * to CanvasCont.golds, pops a yellow message, triggers a short panel effect and destroys the coin
 * next frame.
 */
using UnityEngine;
using UnityEngine.UI;


public class GoldCoin : MonoBehaviour
{

    public int reward;
    public GameObject message;
    private bool rewarded;

    public bool small;
    


    void Start()
    {

    }
    
    void Update()
    {
        if (!small)
        {
            // For example, level 3 makes a coin worth 1500, or 750 when small.
            reward = RandomMaster.level * 500;
        }
        else
        {
            reward = RandomMaster.level * 250;
        }
        
        if (rewarded)
        {
            Destroy(gameObject);
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && !rewarded)
        {
            GameObject newMessage = Instantiate(message, transform.position, Quaternion.identity);
            Text ourMessage = newMessage.GetComponentInChildren<Text>();
            ourMessage.color = Color.yellow;
            ourMessage.text = "£" + reward.ToString(); 

            CanvasCont.golds += reward;
            // rewarded blocks a second payout from further trigger hits before the destroy in the
            // next Update.
            rewarded = true;
            CanvasCont.panTime = 0.25f;
            CanvasCont.panCol = 1;
        }
    }
}
