using UnityEngine;

// one liner to add a shaky action for a given gameObject (this if none is supplied)
// => usage example: GetComponent<Shaker>().Shake();

public class Shaker : MonoBehaviour
{
    public bool m_triggerDebugShake = false;

    public bool m_rotationZ = true;
    // amplitudes, one or all dont matter
    public bool m_scale = false;
    public Vector3 m_moveAmplitude = new Vector3();

    public float m_amplitude = 10.0f; // angle degrees
    public float m_duration = 1.0f;
    public GFCurve m_curve = GFCurve.WaveOut4;

    // time progress
    float m_time = 0.0f;
    Transform m_target; // gameobject that we are currently shaking

    // object original values
    Vector3 m_originalPos;
    Quaternion m_originalRotation;
    Vector3 m_originalScale;

    public bool IsShaking(){
    	return (m_time > 0.0f);
    }

    public void Shake(Transform target = null)
    {
        // A call during a shake is ignored and does not restart it.
        if(m_time > 0.0f) return; // still shaking
        // m_time runs from 1 to 0 over m_duration seconds.
        m_time = 1.0f;
        m_target = (target != null) ? target : transform; // original

        // Snapshot used as the base for every frame.
        m_originalPos = m_target.localPosition;
        m_originalRotation = m_target.localRotation;
        m_originalScale = m_target.localScale;
    }

    void Update()
    {
        if(m_triggerDebugShake){ m_triggerDebugShake = false; Shake();} //Debug
        Transform target = m_target;

        if(m_time > 0.0f){
            Vector3 posAmplitud = Vector3.zero;
            Vector3 rot = Vector3.zero;
            float scaleAmplitud = 1.0f;

            m_time -= Time.deltaTime / m_duration;
            if(m_time <= 0.0f){
                // At the end p stays 0, so the final frame returns the target to its original
                // values.
                m_time = 0.0f;
            }else{
                // progress of the animation
                float p = GFMath.CurvedDistribution(1-m_time, m_curve);
                // progress of the animation with mix diferent speed, sync
                float p2 = GFMath.CurvedDistribution(1-m_time*1.7f, m_curve);

                posAmplitud = m_moveAmplitude * p2;
                rot.z = p * m_amplitude;
                // Uses the angle amplitude too, so a 10 degree setting scales up to 11 times.
                scaleAmplitud = 1.0f + p * m_amplitude;
            }

            // apply affects
            if(m_moveAmplitude != Vector3.zero)
                target.localPosition = m_originalPos + posAmplitud;
            if(m_rotationZ)
                target.localRotation = Quaternion.Euler(rot) * m_originalRotation;
            if(m_scale)
                target.localScale = m_originalScale * scaleAmplitud;
        }else m_target = null;
    }
}
