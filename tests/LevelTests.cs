/*
 * Drives passenger-mission levels the way the engine would and checks the scene state each step
 * leaves behind. Start builds a level and runs one frame. Enter and Level.Stay move the current
 * vehicle into a finish point and keep it there, while Engine.Touch sends trigger messages
 * directly. Every test reads its results from the singletonShare that Start returns and from
 * GameManager.Instance, so Start has to run before either is read.
 */
using System.Linq;
using BelvaLia.Weapons;
using UnityEngine;
using Xunit;

// The passenger missions on the example's level, as the engine would drive them.
public class LevelTests
{
    /// <summary>
    /// The single frame after building lets the level's start-up run, so vehicles, cameras and
    /// points are in their starting state before a test reads them.
    /// </summary>
    static singletonShare Start(int level)
    {
        var share = Level.Build(level);
        Engine.Frame();
        return share;
    }

    /// <summary>
    /// Returns the entered point so the call can be passed straight into Level.Stay, as the level 8
    /// and level 9 checks do.
    /// </summary>
    static GameObject Enter(singletonShare share, int point)
    {
        Level.Enter(share.currentVehicle, share.finishPoints[point]);
        return share.finishPoints[point];
    }

    [Fact]
    public void LevelStartShowsItsVehicleCameraAndFirstPoint()
    {
        var share = Start(1);
        var car = share.Vehicles[0];
        Assert.Same(car, share.currentVehicle);
        Assert.True(car.activeSelf && share.vehiclesControls[0].activeSelf && share.carCam.activeSelf);
        Assert.False(car.GetComponent<Rigidbody>().isKinematic || share.Vehicles[2].activeSelf);
        Assert.Same(share.carCam, share.currentCam);
        Assert.Same(car, share.miniMapObj.GetComponent<bl_MiniMap>().Target);
        Assert.Same(car, share.carCam.GetComponent<RCC_Camera>().playerCar);
        // Only the first of the two finish points is active at the start; the second is activated
        // once a passenger has boarded.
        Assert.Equal(new[] { true, false }, share.finishPoints.Select(point => point.activeSelf));

        // Level 2 starts in the third vehicle with the plane camera, and shows neither the damage
        // bar nor the car camera.
        share = Start(2);
        Assert.True(share.Vehicles[2].activeSelf && share.planeCam.activeSelf);
        Assert.Same(share.planeCam, share.currentCam);
        Assert.False(share.damage.activeSelf || share.carCam.activeSelf);

        share = Start(5);
        Assert.Equal(share.copterPosition.position, share.Vehicles[1].transform.position);
    }

    [Fact]
    public void PassengerBoardsAfterTheWait()
    {
        var share = Start(1);
        // With one task in the level, the single pickup is enough to finish it, which the
        // completion-panel check below relies on.
        GameManager.Instance.TasksInLevel = 1;
        var point = Enter(share, 0);
        var passenger = point.GetComponent<taskPointTrigger>().passenger;
        var standing = passenger.transform.position;
        var controller = share.currentVehicle.GetComponent<RCC_CarControllerV3>();
        Level.Stay(share.currentVehicle, point, 150);
        // After 150 steps inside the point the passenger timer reads half full, checked to three
        // decimal places.
        Assert.Equal(0.5f, share.passengerTimer.fillAmount, 3);
        // Staying longer ends the wait: the timer and the point's mesh hide, the pickup camera
        // takes over, and the car loses control while the passenger is still where it stood.
        Level.Stay(share.currentVehicle, point, 150 + 119);
        Assert.False(share.timerObject.activeSelf || point.GetComponent<MeshRenderer>().enabled);
        Assert.True(point.GetComponent<taskPointTrigger>().pickCam.activeSelf);
        Assert.False(share.carCam.activeSelf || controller.canControl);
        Assert.Equal(standing, passenger.transform.position);

        // A further stay lets the passenger walk in and board, gives control and the car camera
        // back, and removes the point and its map icon.
        Level.Stay(share.currentVehicle, point, 100);
        Assert.Equal("walk", passenger.GetComponent<Animator>().trigger);
        Assert.True(share.passengerOnBoard && share.carCam.activeSelf && controller.canControl);
        Assert.False(passenger.activeSelf || point.activeSelf || point.GetComponent<bl_MiniMapItem>().IconShown);
        Assert.True(share.finishPoints[1].activeSelf && GameManager.Instance.LevelCompletePanel.activeSelf);
        // Level 1 never shows the cart passenger; level 8 does once boarding is done.
        Assert.False(share.cartPassenger.activeSelf);

        share = Start(8);
        Level.Stay(share.currentVehicle, Enter(share, 0), 500);
        Assert.True(share.passengerOnBoard && share.cartPassenger.activeSelf);
    }

    [Fact]
    public void PassengerGetsOutAtTheWalkPoint()
    {
        var share = Start(9);
        var boat = share.currentVehicle;
        Level.Stay(boat, Enter(share, 0), 500);
        // The boat leaves point 0 before it enters point 1, as it would when driving from one
        // point to the next.
        Engine.Touch("OnTriggerExit", boat, share.finishPoints[0]);
        var point = Enter(share, 1);
        var trigger = point.GetComponent<taskPointTrigger>();
        Level.Stay(boat, point, 300 + 50);
        Assert.True(trigger.dropCam.activeSelf && trigger.passenger.activeSelf);
        // While the passenger gets out, the passenger riding in the boat is hidden and the drop
        // camera replaces the car camera.
        Assert.False(share.boatPassenger.activeSelf || share.carCam.activeSelf);

        Level.Stay(boat, point, 500);
        Assert.False(point.activeSelf || trigger.dropCam.activeSelf || share.passengerOnBoard || share.animationPlay);
        // The passenger has to end up within the square root of 2 units of the walk point, because
        // the squared distance may be at most 2.
        Assert.InRange((trigger.passenger.transform.position - trigger.walkPoint.transform.position).sqrMagnitude, 0, 2);
        Assert.True(share.carCam.activeSelf && GameManager.Instance.LevelCompletePanel.activeSelf);
    }

    [Fact]
    public void StopPointFreezesTheVehicleAndCompletes()
    {
        var share = Start(1);
        GameManager.Instance.TasksInLevel = 1;
        // Because the first point is turned into a stop point, entering it is enough to freeze the
        // car and complete the level, with no Stay needed.
        share.finishPoints[0].GetComponent<taskPointTrigger>().taskPoint = taskPointTrigger.pointType.stop;
        var point = Enter(share, 0);
        Assert.True(share.currentVehicle.GetComponent<Rigidbody>().isKinematic && GameManager.Instance.LevelCompletePanel.activeSelf);
        Assert.False(point.activeSelf || point.GetComponent<bl_MiniMapItem>().IconShown);
    }

    [Fact]
    public void LeavingAPointLosesThePartialWait()
    {
        foreach (var level in new[] { 1, 9 })
        {
            var share = Start(level);
            var controller = share.currentVehicle.GetComponent<RCC_CarControllerV3>();
            Level.Stay(share.currentVehicle, Enter(share, 0), 100);
            // Control is switched off here so the check below shows whether leaving the point
            // turns it back on.
            controller.canControl = false;
            Engine.Touch("OnTriggerExit", share.currentVehicle, share.finishPoints[0]);
            Assert.Equal(0, share.timerOutCount);
            Assert.False(share.timerObject.activeSelf);
            // Leaving a point gives control back in the level 1 car but not in the level 9 boat.
            Assert.Equal(level != 9, controller.canControl);
        }
    }

    /// <summary>
    /// Records whether an OnDead message reached the car it is attached to.
    /// </summary>
    class DeathWatch : MonoBehaviour
    {
        public bool Dead;

        void OnDead()
        {
            Dead = true;
        }
    }

    [Fact]
    public void GroundHitsWreckTheCarAndWaterLosesTheLevel()
    {
        var share = Start(1);
        var car = share.currentVehicle;
        var damage = car.GetComponent<PlayerDamageManager>();
        var watch = car.AddComponent<DeathWatch>();
        // Starts at 1 so that a reported 0.5 proves the callback really ran.
        float reported = 1;
        damage.OnHPChanged = value => reported = value;
        // Negative damage at full health leaves HP at 100.
        damage.ApplyDamage(-10);
        Assert.Equal(100, damage.HP);
        Engine.Touch("OnTriggerEnter", car, EngineJobTests.Tagged("Ground"));
        // One ground hit takes 50 of the 100 HP, so both the callback and the damage bar show 50 /
        // 100 = 0.5.
        Assert.Equal(50, damage.HP);
        Assert.Equal(0.5f, reported);
        Assert.Equal(0.5f, share.vehicleDamage.fillAmount);
        // Another 25 damage leaves 25 HP, so the bar reads 0.25 without failing the level.
        damage.ApplyDamage(25);
        Assert.Equal(0.25f, share.vehicleDamage.fillAmount);
        Assert.False(GameManager.Instance.LevelFailedPanels[0].activeSelf);

        Engine.Touch("OnTriggerEnter", car, EngineJobTests.Tagged("Ground"));
        // A second ground hit at 25 HP brings HP to 0, not -25.
        Assert.Equal(0, damage.HP);
        Assert.Equal(0, share.vehicleDamage.fillAmount);
        // On death the car object still exists during the same step and two Effect-tagged objects
        // are present; the car is gone only after the next frame.
        Assert.True(watch.Dead && car && GameManager.Instance.LevelFailedPanels[0].activeSelf);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Effect").Length);
        Engine.Frame();
        Assert.False(car);

        share = Start(1);
        // Water fails the level straight away, even at full health.
        Engine.Touch("OnTriggerEnter", share.currentVehicle, EngineJobTests.Tagged("Water"));
        Assert.True(GameManager.Instance.LevelFailedPanels[0].activeSelf);
    }
}
