// Stand-in for the Unity engine (not Unity's code): the components, attributes and enums that the scripts use. Each
// keeps what it is given; nothing is rendered, animated or heard, and physics is only the velocity change of a push.
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float mass = 1;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        // As Unity's default force mode: Δv = F/m·Δt; a kinematic body takes no force.
        public void AddForce(Vector3 force)
        {
            if (!isKinematic) velocity += force * (Time.deltaTime / mass);
        }

        // There is no inertia tensor here: the mass stands in for it.
        public void AddTorque(float x, float y, float z)
        {
            if (!isKinematic) angularVelocity += new Vector3(x, y, z) * (Time.deltaTime / mass);
        }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject;

        public Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class EllipsoidParticleEmitter : Component
    {
        public bool emit;
    }

    public class Animation : Component
    {
        public string playing;

        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }
    }

    public class Animator : Behaviour
    {
        public string trigger;
        public float lookAtWeight;
        public Vector3 lookAtPosition;
        readonly float[] m_PositionWeight = new float[4];
        readonly float[] m_RotationWeight = new float[4];
        readonly Vector3[] m_Position = new Vector3[4];
        readonly Quaternion[] m_Rotation = new Quaternion[4];

        public void SetTrigger(string name) => trigger = name;
        public void SetLookAtWeight(float weight) => lookAtWeight = weight;
        public void SetLookAtPosition(Vector3 position) => lookAtPosition = position;
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) => m_PositionWeight[(int)goal] = value;
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) => m_RotationWeight[(int)goal] = value;
        public void SetIKPosition(AvatarIKGoal goal, Vector3 position) => m_Position[(int)goal] = position;
        public void SetIKRotation(AvatarIKGoal goal, Quaternion rotation) => m_Rotation[(int)goal] = rotation;
        public float GetIKPositionWeight(AvatarIKGoal goal) => m_PositionWeight[(int)goal];
        public float GetIKRotationWeight(AvatarIKGoal goal) => m_RotationWeight[(int)goal];
        public Vector3 GetIKPosition(AvatarIKGoal goal) => m_Position[(int)goal];
        public Quaternion GetIKRotation(AvatarIKGoal goal) => m_Rotation[(int)goal];
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        // There is no sound device: nothing is played.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
        }
    }

    public class WaitForSeconds
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver,
    }

    public enum AvatarIKGoal
    {
        LeftFoot,
        RightFoot,
        LeftHand,
        RightHand,
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        float m_FillAmount = 1;

        public float fillAmount
        {
            get => m_FillAmount;
            set => m_FillAmount = Math.Clamp(value, 0, 1);
        }
    }
}
