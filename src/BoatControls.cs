/*
 * Drives a physics boat from cross-platform input. Update reads the turn and move axes and shows
 * foam while either is nonzero, and FixedUpdate turns those stored values into force and torque.
 * ToggleBoat switches control, the body's kinematic flag and the control panel together.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class BoatControls : MonoBehaviour
{
    public bool CanControl = false;

    public float MoveSpeed = 1000;
    public float TurnSpeed = 500;

    public CanvasGroup BoatControl;
    public EllipsoidParticleEmitter WaterFoam;

    private Transform Self;
    private Rigidbody RB;

    private float h;
    private float v;

    // Start is called before the first frame update
    void Start()
    {
        Self = GetComponent<Transform>();
        RB = GetComponent<Rigidbody>();

        // This flips CanControl, so false set in the inspector starts the boat controllable, and
        // true starts it locked and kinematic.
        ToggleBoat();
    }

    // Update is called once per frame
    void Update()
    {
        if (CanControl)
        {
            h = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("BoatTurn");
            v = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("BoatMove");
            if (h != 0 || v != 0)
            {
                WaterFoam.emit = true;
            } else
            {
                WaterFoam.emit = false;
            }
        } else
        {
            WaterFoam.emit = false;
        }
    }

    void GetCrosshair()
    {

    }

    void FixedUpdate()
    {
        BoatMovement(h, v);
    }

    void BoatMovement(float x, float y)
    {
        // Called from FixedUpdate, Time.deltaTime returns the fixed step here.
        RB.AddForce(Self.forward * y * MoveSpeed * Time.deltaTime);
        RB.AddTorque(0, x * TurnSpeed * Time.deltaTime, 0);
    }

    public void ToggleBoat()
    {
        if (!CanControl)
        {
            CanControl = true; RB.isKinematic = false;
        }
        else
        {
            CanControl = false; RB.isKinematic = true;
        }
        ToggleControls(BoatControl, CanControl);
    }

    void ToggleControls(CanvasGroup group, bool state)
    {
        if (state)
        {
            group.alpha = 1;
        }
        else
        {
            group.alpha = 0;
        }
        group.interactable = state;
        group.blocksRaycasts = state;
    }

    public void BoatDestory()
    {
        CanControl = false;
        // Update stops refreshing the axes once control is off, so they are cleared to keep
        // FixedUpdate from pushing with the last input.
        h = v = 0;
        ToggleControls(BoatControl, CanControl);
    }
}
