/*
 * Caches the object two levels above this transform on start, which needs both parents to exist;
 * Update does no work.
 */
using UnityEngine;

public class GunAnimate : MonoBehaviour
{

    private GameObject player;
    private float bobHeight = 2f;
    private float bobSpeed = 2f;

    void Start()
    {
        player = transform.parent.transform.parent.gameObject;
    }
    
    void Update()
    {

    }
}
