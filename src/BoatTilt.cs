/*
 * Eases the object's local roll toward TiltDegree on every physics step.
 */
using UnityEngine;

public class BoatTilt : MonoBehaviour
{
    private BoatControls Boat;

    public float TiltDegree;
    public float SmoothTime;

    private Transform m_Transform;

    // Start is called before the first frame update
    void Start()
    {
        m_Transform = GetComponent<Transform>();
        Boat = GetComponentInParent<BoatControls>();
    }

    void FixedUpdate()
    {
        Quaternion destRot = Quaternion.Euler(0, 0, TiltDegree);
        // A SmoothTime of 0.1 closes about a tenth of the remaining gap each step; Quaternion.Lerp
        // clamps it to 0..1.
        m_Transform.localRotation = Quaternion.Lerp(m_Transform.localRotation, destRot, SmoothTime);
    }
}
