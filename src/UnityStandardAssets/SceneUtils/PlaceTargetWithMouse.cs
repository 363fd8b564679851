using UnityEngine;

namespace UnityStandardAssets.SceneUtils
{
    //this class is used in the demo scenes to place the shooters target
    //and also to move the destructible spinner. All it does is
    //cast the mouse cursor ray and position the object at the ray intercept
    //with an offset for surface normal if desired.
    public class PlaceTargetWithMouse : MonoBehaviour
    {
        public GameObject setTargetOn;
        public float surfaceOffset = 1.5f;            // adjust this to move the object away from the hit point along the surface normal


        void Update()
        {
            //on click
            if (!Input.GetMouseButtonDown(0))
                return;

            //cast ray and locate
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;

            // A click that hits no collider leaves the object where it is.
            if (!Physics.Raycast(ray, out hit))
                return;

            //position
            transform.position = hit.point + hit.normal*surfaceOffset;

            //used to move a destructible spinner
            if (setTargetOn != null)
                setTargetOn.SendMessage("SetTarget", transform);
        }
    }
}
