using System;
using UnityEngine;

// The engine's part: build level 1, then drive the car through its points as a player would, one frame at a time.
var share = Level.Build(1);
Engine.Frame();
var car = share.currentVehicle;
Console.WriteLine($"Level {GameManager.Instance.CurrentLevel}: {car.name} under the car camera, {share.finishPoints[0].name} shown");
for (int p = 0; p < share.finishPoints.Length; p++)
{
    var point = share.finishPoints[p];
    var trigger = point.GetComponent<taskPointTrigger>();
    var cam = trigger.pickCam ?? trigger.dropCam;
    Console.WriteLine($"Car enters {point.name}");
    Level.Enter(car, point);
    bool walking = false;
    Level.Stay(car, point, 1000, () =>
    {
        if (share.timerObject.activeSelf && share.timerOutCount % 100 == 0)
            Console.WriteLine($"  wait bar {share.passengerTimer.fillAmount:0.00}");
        if (cam.activeSelf && !walking)
            Console.WriteLine($"  {cam.name} on while the passenger {(share.passengerOnBoard ? "gets out" : "boards")}");
        walking = cam.activeSelf;
    });
    if (!point.activeSelf)
        Console.WriteLine($"  task complete: passenger {(share.passengerOnBoard ? "aboard" : "out")}, {point.name} hidden");
    if (p + 1 < share.finishPoints.Length && share.finishPoints[p + 1].activeSelf)
        Console.WriteLine($"  next point: {share.finishPoints[p + 1].name} shown");
    Engine.Touch("OnTriggerExit", car, point);
    Console.WriteLine($"Car leaves {point.name}");
}
bool complete = GameManager.Instance.LevelCompletePanel.activeSelf;
Console.WriteLine(complete ? "Level complete" : "Level not complete");
return complete ? 0 : 1;
