/*
 * Runs a particle effect for a random 10 to 19 seconds, stopping emission for the last two so
 * particles fade before the object is destroyed; touching a Water trigger destroys it at once.
 */
using UnityEngine;

public class BulletBurner : MonoBehaviour {

    private ParticleSystem part;

    private float timer;

    private SphereCollider col;

    // Use this for initialization
    void Start () {
        timer = Random.Range(10, 20);

        part = GetComponent<ParticleSystem>();

        col = GetComponentInChildren<SphereCollider>();
    }
	
	// Update is called once per frame
	void Update () {
		// The collider works only once the object has no parent, so it can't trigger while still
		// attached.
		if(this.transform.parent == null)
        {
            col.enabled = true;
        }
        else
        {
            col.enabled = false;
        }

        timer -= Time.deltaTime;
        if(timer < 2)
        {
            part.enableEmission = false;

            if(timer < 0)
            {
                Destroy(this.gameObject);
            }
        }
        else
        {
            part.enableEmission = true;
        }
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Water")
        {
            Destroy(this.gameObject);
        }
    }
}
