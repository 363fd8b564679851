/*
 * Sways the weapon in a figure eight, with vertical motion at twice the horizontal frequency.
 * swaySpeed 4 gives sine periods of about 0.79 and 1.57 seconds. x and y are overwritten each
 * frame while z is kept.
 */
using UnityEngine;

public class GunBob : MonoBehaviour
{
    [SerializeField]
    public Transform weapon;
    [SerializeField, Range(0, 1)]
    public float verticalSwayAmount = 0.5f;
    [SerializeField, Range(0, 1)]
    public float horizontalSwayAmount = 1f;
    [SerializeField, Range(0, 15)]
    public float swaySpeed = 4f;

    void Update()
    {
        float x = 0f, y = 0f;
        y += verticalSwayAmount * Mathf.Sin(swaySpeed * 2 * Time.time);
        x += horizontalSwayAmount * Mathf.Sin(swaySpeed * Time.time);
        weapon.localPosition = new Vector3(x, y, weapon.localPosition.z);
    }
}
