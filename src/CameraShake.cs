using UnityEngine;

public class CameraShake : MonoBehaviour
{

    // Transform of the camera to shake. Grabs the gameObject's transform
    // if null.
    public Transform camTransform;

    // How long the object should shake for.
    public static float shakeDuration = 0f;

    // Amplitude of the shake. A larger value shakes the camera harder.
    public static float shakeAmount = 0.7f;
    /// <summary>
    /// Higher values make the shake run out sooner; 2 halves its length.
    /// </summary>
    public float decreaseFactor = 1.0f;

    Vector3 originalPos;

    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }

    void OnEnable()
    {
        // The rest position is captured on enable; moving the camera's local position while it
        // shakes would snap it back here.
        originalPos = camTransform.localPosition;
    }

    void Update()
    {
        if (Settings.shake == true)
        {
            // shakeDuration is static, so setting it from anywhere shakes every active
            // CameraShake.
            if (shakeDuration > 0)
            {
                camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

                shakeDuration -= Time.deltaTime * decreaseFactor;
            }
            else
            {
                shakeDuration = 0f;
                camTransform.localPosition = originalPos;
            }
        }
        else
        {
            // With shake disabled, requests are dropped rather than queued, and the position is
            // not reset here.
            shakeDuration = 0;
        }
    }
}
