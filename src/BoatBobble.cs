/*
 * Rocks the object about its local X and Z axes with two sine waves that start at random phases,
 * so copies do not sway in step; Strength scales both speed and swing.
 */
using UnityEngine;

public class BoatBobble : MonoBehaviour
{
    public float Strength = 10;

    private Transform m_Transform;
    
    private Vector3 m_Offset;
    private Vector2 m_Time;

    // Start is called before the first frame update
    void Start()
    {
        m_Transform = GetComponent<Transform>();

        m_Offset.x = Random.Range(0, 10.0f);
        m_Offset.y = Random.Range(0, 10.0f);
    }

    // Update is called once per frame
    void Update()
    {
        float time = Time.deltaTime * Strength;

        // Each axis advances at its own rate, so the two swings drift in and out of phase.
        m_Time.x += time * 0.7326f;
        m_Time.y += time * 1.2265f;

        // With Strength 10, X tilts up to 7.5 degrees either way and Z up to 15.
        Vector3 rot = new Vector3(Mathf.Sin(m_Offset.x + m_Time.x) * 0.75f * Strength,0,
            Mathf.Sin(m_Offset.y + m_Time.y) * 1.5f * Strength);

        m_Transform.localRotation = Quaternion.Euler(rot);
    }
}
