/*
 * Spins a wheel's rigidbody with the up and down arrow keys and feeds the spin to a motion-vector
 * material. Torque around the local x axis is added each frame as a velocity change, ignoring
 * mass.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
    public float acceleration;
    public Renderer motionVectorRenderer;
    
    Rigidbody m_Rigidbody;
    
    private static class Uniforms
    {
        /// <summary>
        /// Looked up once, so the per-frame SetFloat call uses the int id instead of a string.
        /// </summary>
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        m_Rigidbody.maxAngularVelocity = 100;
    }

    void Update()
    {
        // control the wheel torque based on key inputs
        if (Input.GetKey(KeyCode.UpArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1.0f * acceleration,0,0),ForceMode.VelocityChange);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1.0f * acceleration,0,0),ForceMode.VelocityChange);

        }
        //motion vectors generation
        float motionAmount = (-m_Rigidbody.angularVelocity.x) / 100;
        if (motionVectorRenderer)
        {
            // The x spin is negated and divided by 100, then clamped. A spin of -30 rad/s gives
            // 0.3, which is written as 0.25.
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(motionAmount, -.25f, .25f));
        }
    }
}
