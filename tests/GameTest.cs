using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test launches the game afresh and drives it with the example's input lines.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Program.Start();
    }

    protected static string Do(params string[] lines)
    {
        foreach (string line in lines) Assert.True(Program.Run(line), line);
        return Program.State();
    }

    protected static GameObject Find(string name)
    {
        return Program.Find(name);
    }

    protected static T Get<T>(string name)
    {
        return Find(name).GetComponent<T>();
    }

    protected static RowManager Row(string name)
    {
        return GameManager.rows.Find(r => r.name == name);
    }

    protected static Vector3 SafeOf(string row)
    {
        return Row(row).GetComponentInChildren<Safe>().transform.position;
    }

    // Starts a run with a tap, whose release launches straight up onto the top row's safe; returns once it has landed.
    protected static void TapAndLand()
    {
        Do("down", "up");
        for (int i = 0; i < 60 && Scene.manager.displayScore.text != "1"; i++) Do("wait 0.02");
        Assert.Equal("1", Scene.manager.displayScore.text);
    }

    // Drags from the centre of the screen by (dx, dy) pixels, keeping the button held.
    protected static void Drag(float dx, float dy)
    {
        Do("mouse 960 540", "down", System.FormattableString.Invariant($"mouse {960 + dx} {540 + dy}"), "wait 0.05");
    }

    // Drags away from target, so that the release launches the player toward it.
    protected static void Aim(Vector3 target)
    {
        Vector3 d = target - Scene.player.transform.position;
        Drag(-d.x * 20, -d.y * 20);
    }

    // With every dot stopped, jumps onto the other row's safe and waits out the swap.
    protected static void Jump()
    {
        foreach (Dots dot in GameManager.dots) dot.moveSpeed = 0;
        Aim(SafeOf(GameManager.rows.Find(r => !r.hasPlayer).name));
        Do("up", "wait 2");
    }

    protected static List<string> Calls()
    {
        return AndroidJavaClass.calls;
    }
}
