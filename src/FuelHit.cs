/*
 * Flags the linked fuel cell's pickup as broken when a tagged Bullet, Explosion or EnemyBullet
 * enters this trigger.
 */
using UnityEngine;

public class FuelHit : MonoBehaviour
{

    public GameObject fuelCell;

    void Start()
    {
        
    }
    
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Bullet" || other.tag == "Explosion" || other.tag == "EnemyBullet")
        {
            fuelCell.GetComponent<FuelCellPickup>().broken = true;
        }
    }
}
