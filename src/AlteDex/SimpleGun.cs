/*
 * On every frame the left button is held, raycasts 500 units from the cursor and hits any
 * Forcefield on or above the struck object with a random angle in -2..2.
 */
using UnityEngine;

namespace AlteDex
{
	public class SimpleGun : MonoBehaviour 
	{
	    void Update()
	    {
			if(Input.GetMouseButton(0))
			{
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray, out hit, 500))
				{
					Forcefield ff = hit.transform.GetComponentInParent<Forcefield>();
					if(ff != null)
					{
						float angle = Random.Range (-2f, 2f);
						ff.OnHit(hit.point, angle, 1);
					}
				}
			}
	    }
	}
}
