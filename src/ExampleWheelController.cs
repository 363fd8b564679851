/*
 * Spins a rigidbody wheel from the arrow keys and feeds its spin to a motion-vector material.
 * Start fetches the Rigidbody and raises its angular-velocity cap, and Update applies torque, then
 * turns the X angular velocity into a clamped shader value.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
    static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    public float acceleration = 0f;
    public Renderer motionVectorRenderer;
    private Rigidbody m_Rigidbody;

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Raised so the wheel can spin far faster than the default cap allows. The divisor below
        // assumes this limit of 100.
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        else if (Input.GetKey(KeyCode.DownArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0f, 0f), ForceMode.Acceleration);

        // Flips the sign and scales by the cap. For example, an angular X of -30 gives 0.3, which
        // the clamp cuts to 0.25.
        var rotateSpeed = -m_Rigidbody.angularVelocity.x / 100f;

        if (motionVectorRenderer)
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(rotateSpeed, -0.25f, 0.25f));
    }
}
