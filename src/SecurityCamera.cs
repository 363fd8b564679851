/*
 * Destructible camera: the first Bullet or Explosion trigger spawns an explosion, marks it broken
 * and counts toward the mission when its target is 1. Update then keeps the camera object off and
 * the sparks emitting.
 */
using UnityEngine;

public class SecurityCamera : MonoBehaviour {

    public GameObject camera;

    public ParticleSystem sparks;

    bool broken;

    public GameObject explode;
	// Use this for initialization
	void Start () {

        broken = false;

	}
	
	// Update is called once per frame
	void Update () {

        sparks.enableEmission = broken;

        camera.SetActive(!broken);

		
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Bullet" || other.tag == "Explosion")
        {
            // The broken flag keeps repeat hits from being counted twice.
            if (!broken)
            {
                if (CurrentMission.target == 1)
                {
                    CurrentMission.current += 1;
                }

                Instantiate(explode, transform.position, Quaternion.identity);
                broken = true;
            }
        }
    }
}
