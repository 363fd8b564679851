/*
 * Homing rocket: each frame it retargets the nearest object tagged Enemy, flies forward and turns
 * toward that target at a limited rate. On hitting a wall or an enemy it shakes the camera, spawns
 * an explosion and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RocketPamp : MonoBehaviour {

    public GameObject explosion;
    public GameObject trail;
    public Transform target;
    /// <summary>
    /// Maximum turn rate in radians per second, passed as the step limit to Vector3.RotateTowards.
    /// </summary>
    public float turn;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {


        FindClosestEnemy();

        // Speed is 40 units per second while SlowMo.slowJuice is positive, otherwise 30.
        if (SlowMo.slowJuice > 0)
        {
            transform.Translate(Vector3.forward * Time.deltaTime * 40);
        }
        else {
            transform.Translate(Vector3.forward * Time.deltaTime * 30);
        }

        if (target != null)
        {
            var targetDirection = target.position - transform.position;
            var singleStep = turn * Time.deltaTime;
            // A zero magnitude delta keeps the length of the direction unchanged, so only the
            // heading rotates.
            var newDirection = Vector3.RotateTowards(transform.forward, targetDirection, singleStep, 0f);
            transform.rotation = Quaternion.LookRotation(newDirection);
        }

	}

    public GameObject FindClosestEnemy()
    {
        GameObject[] gos;
        gos = GameObject.FindGameObjectsWithTag("Enemy");
        GameObject closest = null;
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;
        foreach (GameObject go in gos)
        {
            Vector3 diff = go.transform.position - position;
            // Squared distance orders the candidates the same way as true distance, without a
            // square root.
            float curDistance = diff.sqrMagnitude;
            if (curDistance < distance)
            {
                closest = go;
                target = go.transform;
                distance = curDistance;
            }
        }
        return closest;
    }

     void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Wall" || other.tag == "Enemy")
        {
            CameraShake.shakeDuration = 0.1f;
            CameraShake.shakeAmount = 0.2f;


            // Detaching the trail keeps it in the scene after the rocket object is destroyed.
            trail.transform.parent = null;
            Instantiate(explosion, transform.position, Quaternion.identity);
            Destroy(gameObject);


        }
    }

}
