/*
 * Checks level completion and failure, the fade overlay's timing, and the plane's landing and
 * crash by stepping engine frames and reading the state they leave. Each test builds its own
 * objects in a fresh scene, then runs one frame so the components start before the first call.
 */
using UnityEngine;
using Xunit;

// Level outcome, screen fade and the plane's landing and crash, through the engine's frames.
public class OutcomeTests
{
    /// <summary>
    /// xUnit creates a new instance for every test, so each test begins in an empty scene.
    /// </summary>
    public OutcomeTests()
    {
        Engine.NewScene();
    }

    [Fact]
    public void LastTaskCompletesTheLevelAndALossFailsIt()
    {
        var manager = Level.AddGameManager(1, 2);
        Engine.Frame();
        // This manager needs two completed tasks: the first leaves the panel hidden and the second
        // shows it.
        manager.TaskComplete();
        Assert.False(manager.LevelCompletePanel.activeSelf);
        manager.TaskComplete();
        Assert.True(manager.LevelCompletePanel.activeSelf);
        Assert.False(manager.LevelFailedPanels[0].activeSelf);
        manager.GameLoose(0);
        Assert.True(manager.LevelFailedPanels[0].activeSelf);
    }

    [Fact]
    public void FadeInTurnsOpaqueAndFadeOutClearOverTheirTime()
    {
        var overlay = Level.AddFader().FadeOverlay;
        Engine.Frame();
        Fader.Instance.FadeIn(0.5f);
        // Twelve frames fall in the middle of the 0.5 fade-in, so the range allows for frame
        // timing; fourteen more go past its end, where alpha reads exactly 1.
        Engine.Frames(12);
        Assert.InRange(overlay.alpha, 0.4f, 0.6f);
        Engine.Frames(14);
        Assert.Equal(1, overlay.alpha);
        Fader.Instance.FadeOut(1);
        // Forty-five frames land near the end of the one-second fade-out, and six more bring alpha
        // to exactly 0.
        Engine.Frames(45);
        Assert.InRange(overlay.alpha, 0.01f, 0.2f);
        Engine.Frames(6);
        Assert.Equal(0, overlay.alpha);
    }

    static AeroPlaneHandler Plane()
    {
        var handler = new GameObject("Plane").AddComponent<AeroPlaneHandler>();
        handler.gameObject.AddComponent<Rigidbody>();
        handler.fire = new GameObject("Fire");
        // The fire starts inactive so the crash check can see it switch on.
        handler.fire.SetActive(false);
        return handler;
    }

    [Fact]
    public void PlaneParksAtTheDropPointOrBurnsOnACrash()
    {
        var manager = Level.AddGameManager(2, 1);
        var overlay = Level.AddFader().FadeOverlay;
        var plane = Plane();
        plane.dummyPlane = new GameObject("DummyPlane");
        plane.dummyPlane.transform.position = new Vector3(3, 0, 9);
        plane.dummyPlane.SetActive(false);
        Engine.Frame();

        // A drop point freezes the plane. After 95 frames the overlay is opaque but completion has
        // not happened yet; 10 frames later the level completes and the plane is hidden and moved
        // to the dummy's position while the dummy appears.
        Engine.Touch("OnTriggerEnter", plane.gameObject, EngineJobTests.Tagged("DropPoint"));
        Assert.True(plane.GetComponent<Rigidbody>().isKinematic);
        Engine.Frames(95);
        Assert.Equal(1, overlay.alpha);
        Assert.False(manager.LevelCompletePanel.activeSelf || plane.dummyPlane.activeSelf);
        Engine.Frames(10);
        Assert.True(manager.LevelCompletePanel.activeSelf && plane.dummyPlane.activeSelf);
        Assert.False(plane.gameObject.activeSelf || plane.fire.activeSelf);
        Assert.Equal(new Vector3(3, 0, 9), plane.transform.position);
        Engine.Frames(55);
        Assert.Equal(0, overlay.alpha);

        var crashing = Plane();
        Engine.Frame();
        // Water sets the plane on fire, freezes it and fails the level.
        Engine.Touch("OnTriggerEnter", crashing.gameObject, EngineJobTests.Tagged("Water"));
        Assert.True(crashing.fire.activeSelf && crashing.GetComponent<Rigidbody>().isKinematic);
        Assert.True(manager.LevelFailedPanels[0].activeSelf);
    }
}
