using UnityEngine;

/// <summary>
/// Trigger that either teleports the player to the object tagged "tele" and starts the win timer,
/// or kills the player when die is set.
/// </summary>
public class WinZone : MonoBehaviour {

    public bool die;
    private Transform tele;

	// Use this for initialization
	void Start ()
    {
        tele = GameObject.FindGameObjectWithTag("tele").transform;
    }
	
    void Update()
    {
        // Looks up the target again if it has been destroyed or was not present at Start, once one
        // exists.
        if (tele == null)
        {
            GameObject found = GameObject.FindGameObjectWithTag("tele");
            if (found != null)
            {
                tele = found.transform;
            }
        }
    }

	void OnTriggerEnter (Collider other) {
		if(other.tag == "Player")
        {
            if (!die)
            {
                CanvasCont.winTimer = 8;
                other.transform.position = tele.position;
            }
            else
            {
                CanvasCont.hp = 0;
            }
        }
	}
}
