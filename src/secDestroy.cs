using UnityEngine;

public class secDestroy : MonoBehaviour {
    public float life;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Counts down each frame; a life of zero or less destroys on the first Update.
        life -= Time.deltaTime;
        if (life <= 0) {
            Destroy(gameObject);
        }

    }
}
