using System;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

// The stand-in engine keeps one scene in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Jobs that need only the engine: each test builds its objects in an empty scene and runs frames.
public class EngineJobTests
{
    public EngineJobTests()
    {
        Engine.NewScene();
    }

    internal static GameObject Tagged(string tag)
    {
        var obj = new GameObject(tag) { tag = tag };
        obj.AddComponent<Collider>();
        return obj;
    }

    [Fact]
    public void PlaneFireShowsOnWallOrWaterOnly()
    {
        var plane = new GameObject("Plane");
        var destroyer = plane.AddComponent<AeroplanDestroyer>();
        destroyer.fire = new GameObject("Fire");
        destroyer.fire.SetActive(false);
        Engine.Frame();

        Engine.Touch("OnTriggerEnter", plane, Tagged("Ground"));
        Engine.Touch("OnCollisionEnter", plane, Tagged("DropPoint"));
        Assert.False(destroyer.fire.activeSelf);
        Engine.Touch("OnTriggerEnter", plane, Tagged("Wall"));
        Assert.True(destroyer.fire.activeSelf);
        destroyer.fire.SetActive(false);
        Engine.Touch("OnCollisionEnter", plane, Tagged("Water"));
        Assert.True(destroyer.fire.activeSelf);
    }

    [Fact]
    public void BoatRocksWithinItsStrengthAndTiltsTowardTiltDegree()
    {
        var bobble = new GameObject("Boat").AddComponent<BoatBobble>();
        var tilt = new GameObject("Hull").AddComponent<BoatTilt>();
        tilt.TiltDegree = 20;
        tilt.SmoothTime = 0.5f;
        Engine.Frames(2);
        Assert.Equal(15, Roll(tilt.transform), 2);

        float maxPitch = 0, maxRoll = 0;
        for (int i = 0; i < 200; i++)
        {
            Engine.Frame();
            maxPitch = Math.Max(maxPitch, MathF.Abs(MathF.Asin(bobble.transform.forward.y)) * 180 / MathF.PI);
            maxRoll = Math.Max(maxRoll, Roll(bobble.transform));
        }
        Assert.InRange(maxPitch, 7, 7.5f + 1e-3f);
        Assert.InRange(maxRoll, 14, 15 + 1e-3f);
    }

    // With no yaw, the right axis keeps cos(roll) along x.
    static float Roll(Transform t) => MathF.Acos(Math.Min(1, (t.rotation * new Vector3(1, 0, 0)).x)) * 180 / MathF.PI;

    [Fact]
    public void ShipFloatsBySineOfTimeEachStep()
    {
        var ship = new GameObject("Ship").AddComponent<shipFloatMove>();
        Engine.Frames(10);
        float y = ship.transform.position.y;
        Engine.Frame();
        Assert.NotEqual(y, ship.transform.position.y);
        Assert.Equal(y + Mathf.Sin(Time.time * 2) * Time.deltaTime, ship.transform.position.y, 5);
    }

    [Fact]
    public void RagdollTakesTheCharactersPose()
    {
        var character = new GameObject("Character");
        character.transform.position = new Vector3(5, 0, 5);
        var arm = new GameObject("Arm");
        arm.transform.parent = character.transform;
        arm.transform.position = new Vector3(6, 1, 5);
        arm.transform.rotation = Quaternion.Euler(0, 0, 45);
        var ragdoll = new GameObject("Ragdoll") { tag = "Ragdoll" };
        foreach (var part in new[] { "Arm", "Tail" })
            new GameObject(part).transform.parent = ragdoll.transform;
        var generator = character.AddComponent<RagdollGenerator>();
        generator.ragDoll = ragdoll;

        generator.GenerateRagdoll();

        var spawned = GameObject.FindGameObjectsWithTag("Ragdoll").Last();
        Assert.NotSame(ragdoll, spawned);
        var parts = spawned.GetComponentsInChildren<Transform>();
        Assert.Equal(new Vector3(5, 0, 5), parts[0].position);
        Assert.Equal(new Vector3(6, 1, 5), parts[1].position);
        Assert.Equal(arm.transform.rotation, parts[1].rotation);
        Assert.Equal(new Vector3(5, 0, 5), parts[2].position);
        Assert.False(character.activeSelf);
    }

    [Fact]
    public void IKSetsLookAtAndHandGoalsWithTargets()
    {
        var character = new GameObject("Character");
        var animator = character.AddComponent<Animator>();
        var ik = character.AddComponent<ThirdPersonIK>();
        ik.EnableIK = true;
        ik.LookAtObj = new GameObject("Look").transform;
        ik.LookAtObj.position = new Vector3(1, 2, 3);
        ik.LookAtWeight = 0.5f;
        ik.RightHandObj = new GameObject("Cup").transform;
        ik.RightHandObj.position = new Vector3(0, 1, 1);
        ik.RightHandObj.rotation = Quaternion.Euler(0, 90, 0);
        ik.PositionWeight = 0.8f;
        ik.RotationWeight = 0.3f;
        ik.LPositionWeight = 0.7f;
        Engine.Frame();

        Assert.Equal(0.5f, animator.lookAtWeight);
        Assert.Equal(new Vector3(1, 2, 3), animator.lookAtPosition);
        Assert.Equal(0.8f, animator.GetIKPositionWeight(AvatarIKGoal.RightHand));
        Assert.Equal(0.3f, animator.GetIKRotationWeight(AvatarIKGoal.RightHand));
        Assert.Equal(new Vector3(0, 1, 1), animator.GetIKPosition(AvatarIKGoal.RightHand));
        Assert.Equal(Quaternion.Euler(0, 90, 0), animator.GetIKRotation(AvatarIKGoal.RightHand));
        Assert.Equal(0, animator.GetIKPositionWeight(AvatarIKGoal.LeftHand));
    }

    [Fact]
    public void BoatMovesUnderItsAxesWhileControlled()
    {
        var boat = new GameObject("Boat");
        var body = boat.AddComponent<Rigidbody>();
        var controls = boat.AddComponent<BoatControls>();
        controls.BoatControl = new GameObject("BoatButtons").AddComponent<CanvasGroup>();
        controls.BoatControl.alpha = 0;
        controls.WaterFoam = boat.AddComponent<EllipsoidParticleEmitter>();
        CrossPlatformInputManager.SetAxis("BoatMove", 1);
        CrossPlatformInputManager.SetAxis("BoatTurn", 0);
        Engine.Frames(2);

        Assert.True(controls.CanControl);
        Assert.Equal(1, controls.BoatControl.alpha);
        Assert.True(body.velocity.z > 0);
        Assert.Equal(0, body.angularVelocity.y);
        Assert.True(controls.WaterFoam.emit);
        CrossPlatformInputManager.SetAxis("BoatMove", 0);
        CrossPlatformInputManager.SetAxis("BoatTurn", 1);
        Engine.Frames(2);
        Assert.True(body.angularVelocity.y > 0);
        CrossPlatformInputManager.SetAxis("BoatTurn", 0);
        Engine.Frame();
        Assert.False(controls.WaterFoam.emit);

        controls.ToggleBoat();
        var velocity = body.velocity;
        CrossPlatformInputManager.SetAxis("BoatMove", 1);
        Engine.Frames(2);
        Assert.True(body.isKinematic);
        Assert.Equal(velocity, body.velocity);
        Assert.Equal(0, controls.BoatControl.alpha);
        Assert.False(controls.BoatControl.interactable || controls.BoatControl.blocksRaycasts);

        controls.ToggleBoat();
        Engine.Frame();
        Assert.Equal(1, controls.BoatControl.alpha);
        controls.BoatDestory();
        velocity = body.velocity;
        Engine.Frame();
        Assert.Equal(velocity, body.velocity);
        Assert.False(controls.CanControl || controls.WaterFoam.emit);
        Assert.Equal(0, controls.BoatControl.alpha);
        CrossPlatformInputManager.SetAxis("BoatMove", 0);
    }
}
