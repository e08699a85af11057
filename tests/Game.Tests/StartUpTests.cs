/*
 * Runs a fresh start-up, taps the Start object once, then checks for the click sound, a disabled
 * collider and the loaded Start Scene.
 */
using UnityEngine;
using Xunit;

public class StartUpTests
{
    [Fact]
    public void TapOnStartPlaysTheClickLoadsStartSceneAndTurnsTheColliderOff()
    {
        Game.Fresh();
        Game.Start();
        var start = GameObject.Find("Start").GetComponent<Collider>();
        Assert.True(Host.Tap(start.gameObject));
        Assert.Contains("click", Host.Sounds);
        Assert.False(start.enabled);
        Assert.Equal("Start Scene", Application.loadedLevelName);
    }
}
