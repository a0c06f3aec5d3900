using System;
using BelvaLia.Weapons;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the objects that a level holds, set as the scene would set them in the Inspector. The engine stand-in then
/// runs their frames.
/// </summary>
public static class Level
{
    /// <summary>
    /// An empty scene with the level's GameManager (two tasks), Fader, singletonShare with its six vehicles, cameras,
    /// minimap, bars and passengers, a pick-up point and a drop-off point.
    /// </summary>
    public static singletonShare Build(int level)
    {
        Engine.NewScene();
        AddGameManager(level, 2);
        AddFader();
        var share = new GameObject("singletonShare").AddComponent<singletonShare>();
        share.Vehicles = new GameObject[6];
        share.vehiclesControls = new GameObject[6];
        var explosion = Make("Explosion", new Vector3(0, -100, 0), tag: "Effect");
        for (int i = 0; i < 6; i++)
        {
            var vehicle = share.Vehicles[i] = Make("Vehicle" + i, active: false, tag: "playCar");
            vehicle.AddComponent<Rigidbody>().isKinematic = true;
            vehicle.AddComponent<Collider>();
            vehicle.AddComponent<RCC_CarControllerV3>();
            var damage = vehicle.AddComponent<PlayerDamageManager>();
            damage.HitSound = new[] { new AudioClip() };
            damage.Effect = explosion;
            share.vehiclesControls[i] = Make("Controls" + i, active: false);
        }
        share.carCam = Make("CarCamera", active: false);
        share.carCam.AddComponent<RCC_Camera>();
        share.copterCam = Make("CopterCamera", active: false);
        share.planeCam = Make("PlaneCamera", active: false);
        share.planeCamTarget = Make("PlaneCameraTarget");
        share.copterPosition = Make("CopterPosition", new Vector3(0, 50, 0)).transform;
        share.miniMapObj = Make("MiniMap");
        share.miniMapObj.AddComponent<bl_MiniMap>();
        share.timerObject = Make("WaitTimer", active: false);
        share.passengerTimer = share.timerObject.AddComponent<Image>();
        share.damage = Make("DamageBar");
        share.vehicleDamage = share.damage.AddComponent<Image>();
        share.cartPassenger = Make("CartPassenger", active: false);
        share.boatPassenger = Make("BoatPassenger");

        var pickUp = AddPoint("PickUp", taskPointTrigger.pointType.enter, new Vector3(0, 0, 20));
        pickUp.pickCam = Make("PickCamera", active: false);
        var dropOff = AddPoint("DropOff", taskPointTrigger.pointType.exit, new Vector3(0, 0, 80));
        dropOff.passenger.SetActive(false);
        dropOff.walkPoint = Make("WalkPoint", new Vector3(10, 0, 80));
        dropOff.dropCam = Make("DropCamera", active: false);
        return share;
    }

    /// <summary>
    /// The vehicle drives onto the point and enters its trigger.
    /// </summary>
    public static void Enter(GameObject vehicle, GameObject point)
    {
        vehicle.transform.position = point.transform.position;
        Engine.Touch("OnTriggerEnter", vehicle, point);
    }

    /// <summary>
    /// The vehicle stays in the point for at most that many frames, or until the point is hidden.
    /// </summary>
    public static void Stay(GameObject vehicle, GameObject point, int frames, Action eachFrame = null)
    {
        for (int i = 0; i < frames && point.activeSelf; i++)
        {
            Engine.Touch("OnTriggerStay", vehicle, point);
            Engine.Frame();
            eachFrame?.Invoke();
        }
    }

    public static GameManager AddGameManager(int level, int tasks)
    {
        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.CurrentLevel = level;
        manager.TasksInLevel = tasks;
        manager.LevelCompletePanel = Make("LevelComplete", active: false);
        manager.LevelFailedPanels = new[] { Make("LevelFailed", active: false) };
        return manager;
    }

    public static Fader AddFader()
    {
        var fader = new GameObject("Fader").AddComponent<Fader>();
        fader.FadeOverlay = fader.gameObject.AddComponent<CanvasGroup>();
        fader.FadeOverlay.alpha = 0;
        return fader;
    }

    // A "fin" point with its passenger standing 4 units off.
    static taskPointTrigger AddPoint(string name, taskPointTrigger.pointType type, Vector3 position)
    {
        var point = Make(name, position, tag: "fin");
        point.AddComponent<Collider>();
        point.AddComponent<MeshRenderer>();
        point.AddComponent<bl_MiniMapItem>();
        var trigger = point.AddComponent<taskPointTrigger>();
        trigger.taskPoint = type;
        trigger.passenger = Make(name + "Passenger", position + new Vector3(4, 0, 0));
        trigger.passenger.AddComponent<Animator>();
        return trigger;
    }

    static GameObject Make(string name, Vector3 position = default, bool active = true, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.position = position;
        made.SetActive(active);
        return made;
    }
}
