/*
 * Drives the Animator's look-at and hand IK goals from scene transforms. Unity calls OnAnimatorIK
 * during the IK pass of an Animator layer that has IK enabled; each pass sets the look-at target
 * and both hand targets with their inspector weights. Nothing happens while EnableIK is false, and
 * each part is skipped when its target transform is unset.
 */
using UnityEngine;

public class ThirdPersonIK : MonoBehaviour {

    [Header ("IK")]
    public bool EnableIK = false;

    [Header ("LookAt")]
    public Transform LookAtObj = null;

    /// <summary>
    /// Every weight is a 0 to 1 blend: 0 leaves the animated pose, 1 fully reaches the target, 0.5
    /// goes halfway.
    /// </summary>
    [Range(0,1)]
    public float LookAtWeight=0;

    /// <summary>
    /// Body target and weights are exposed here but are not applied in OnAnimatorIK.
    /// </summary>
    [Header ("Body")]
    public Transform BodyObj = null;

    [Range(0,1)]
    public float BodyPositionWeight = 0;

    [Range(0, 1)]
    public float BodyRotationWeight = 0;

    [Header("Right Hand")]
    public Transform RightHandObj = null;

    [Range(0, 1)]
    public float PositionWeight = 0;

    [Range(0, 1)]
    public float RotationWeight = 0;

    [Header("Left Hand")]
    public Transform LeftHandObj = null;

    [Range(0, 1)]
    public float LPositionWeight = 0;

    [Range(0, 1)]
    public float LRotationWeight = 0;

    /// <summary>
    /// Cached in Start; OnAnimatorIK assumes an Animator sits on the same object.
    /// </summary>
    Animator Anim = null;

	void Start () {

        Anim = GetComponent<Animator>();
	
	}
	
    void OnAnimatorIK(){

        if(EnableIK){

            if(LookAtObj != null){

            Anim.SetLookAtWeight(LookAtWeight);
            Anim.SetLookAtPosition(LookAtObj.position);
            }

            // Position and rotation weights are set apart, so a hand can follow the target's
            // position without its rotation.
            if(RightHandObj != null){

            Anim.SetIKPositionWeight(AvatarIKGoal.RightHand, PositionWeight);
            Anim.SetIKRotationWeight(AvatarIKGoal.RightHand, RotationWeight);
            Anim.SetIKPosition(AvatarIKGoal.RightHand, RightHandObj.position);
            Anim.SetIKRotation(AvatarIKGoal.RightHand, RightHandObj.rotation);
            }

             if(LeftHandObj != null){

            Anim.SetIKPositionWeight(AvatarIKGoal.LeftHand, LPositionWeight);
            Anim.SetIKRotationWeight(AvatarIKGoal.LeftHand, LRotationWeight);
            Anim.SetIKPosition(AvatarIKGoal.LeftHand, LeftHandObj.position);
            Anim.SetIKRotation(AvatarIKGoal.LeftHand, LeftHandObj.rotation);
            }
        }
    }
}
