/*
 * Follows a run from launch to death: aiming by drag, launching on release, scoring and swapping
 * rows on landing, the countdown timer, deaths from dots and screen edges, and the Android calls
 * recorded by Calls. Most tests begin with TapAndLand, which leaves score 1 and total 4001, then
 * wait 1.1 s for the row swap. Program.Start("--android") restarts the game with the Android path
 * on, so its calls appear in Calls.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests : GameTest
{
    [Fact]
    public void DraggingAimsAndReleasingLaunches()
    {
        TapAndLand();
        Do("wait 1.1");
        Rigidbody2D rb = Scene.player.GetComponent<Rigidbody2D>();
        // Dragging 240 px down from the centre aims straight up, giving Rigidbody2D rotation 90
        // and a drawn, visible aim line.
        Drag(0, -240);
        Assert.Equal(90, rb.rotation, 3);
        Assert.True(Get<DrawLine>("Line").lineIsDrawn);
        Assert.True(Get<Image>("Line").enabled);
        // Moving to 760,300 drags down and to the left, so the aim turns up and to the right;
        // aiming also starts the countdown, so the timer no longer reads 5.00.
        Do("mouse 760 300", "wait 0.05");
        Vector3 right = Scene.player.transform.right;
        Assert.True(right.x > 0.3f && right.y > 0.3f);
        Assert.NotEqual("5.00", Scene.manager.timer.text);

        Do("up");
        // Release sets the velocity to the facing direction times 15.
        Assert.Equal(right.x * 15, rb.velocity.x, 3);
        Assert.Equal(right.y * 15, rb.velocity.y, 3);
        // The launch refills the timer and stops the countdown.
        Assert.Contains("timer=5.00", Do("wait 0.2"));
    }

    [Fact]
    public void LandingScoresAndSwapsTheRows()
    {
        // Restarting in Android mode makes the landing send the new total through AddPoints(4001)
        // and plays the Woosh state.
        Program.Start("--android");
        TapAndLand();
        Assert.Contains("score=1 high=1 total=4001", Program.State());
        Assert.Contains("android: com.example.TestTransfer.MainActivity.AddPoints(4001)", Calls());
        Assert.True(Get<Animator>("Whoosh").GetCurrentAnimatorStateInfo(0).IsName("Woosh"));

        Do("wait 1.1");
        Assert.True(Row("TopRow").hasPlayer);
        Assert.False(Row("BottomRow").hasPlayer);
        // After 1.1 s the rows have swapped heights: the top row is at y = -3 with the player on
        // its safe, and the bottom row at y = 3.
        Assert.Equal(-3, Row("TopRow").transform.position.y, 1);
        Assert.Equal(3, Row("BottomRow").transform.position.y, 1);
        Assert.Equal(SafeOf("TopRow"), Scene.player.transform.position);
        // The risen row's safe traded places with its dots, which now all move at one new speed.
        Dots[] dots = Row("BottomRow").GetComponentsInChildren<Dots>();
        Assert.True(dots[0].moveSpeed > 0);
        Assert.All(dots, d => Assert.Equal(dots[0].moveSpeed, d.moveSpeed));
        float[] xs = dots.Select(d => d.transform.position.x).OrderBy(x => x).ToArray();
        // Sorted dot x values, offset by the middle one and rounded to three decimals, sit 4 apart
        // from -8 to 8.
        Assert.Equal(new float[] { -8, -4, 0, 4, 8 }, xs.Select(x => (float)System.Math.Round(x - xs[2], 3)));
        Assert.NotEqual("5.00", Scene.manager.timer.text);
    }

    [Fact]
    public void WaitingTooLongEndsTheRun()
    {
        TapAndLand();
        // The timer starts at 5, so 6.5 s without a launch ends the run with timer 0.00 and the
        // death indicator fully opaque.
        Assert.Contains("state=DeathScreen score=1 high=1 total=4001 timer=0.00", Do("wait 6.5"));
        Assert.True(Get<Image>("DeathIndicator").color.a >= 1);
    }

    [Fact]
    public void DotsAndTheEdgesEndTheRun()
    {
        CharacterManager character = Scene.player.GetComponent<CharacterManager>();
        Do("mouse 960 540");
        // Aiming at (-4, 3) meets a dot: death within 0.6 s, velocity zeroed and launching allowed
        // again; aiming at (0, -10) leaves through the bottom edge, and a normal tap still lands
        // afterwards.
        Aim(new Vector3(-4, 3, 0));
        Assert.StartsWith("state=DeathScreen score=0", Do("up", "wait 0.6"));
        Assert.Equal(Vector2.zero, Scene.player.GetComponent<Rigidbody2D>().velocity);
        Assert.True(character.canLaunch);

        Do("click Menu", "wait 0.5");
        Aim(new Vector3(0, -10, 0));
        Assert.StartsWith("state=DeathScreen", Do("up", "wait 0.6"));

        Do("click Menu", "wait 0.5");
        TapAndLand();
    }

    [Fact]
    public void EscapeOnAndroidHandsTheTotalToTheApp()
    {
        // Escape outside Android mode makes no call; in Android mode it passes the current
        // activity and the 4000 total.
        Do("key Escape");
        Assert.Empty(Calls());
        Program.Start("--android");
        Do("key Escape");
        Assert.Equal(new[] { "android: com.example.TestTransfer.MainActivity.Call(com.unity3d.player.UnityPlayer.currentActivity, 4000)" }, Calls());
    }

    [Fact]
    public void TheRowThatHasThePlayerDoesNotScoreAgain()
    {
        TapAndLand();
        Do("wait 1.1");
        // Disabling and re-enabling the collider makes the player touch its own row again, which
        // must not add a point.
        Collider2D body = Scene.player.GetComponent<Collider2D>();
        body.enabled = false;
        Do("wait 0.1");
        body.enabled = true;
        Assert.Contains("score=1 high=1 total=4001", Do("wait 0.1"));
    }

    [Fact]
    public void EachRunScoresFromZeroAndTheHighScoreKeepsTheBest()
    {
        TapAndLand();
        Do("wait 1.1");
        // Jump lands on the other row for score 2, and 6 s idle then ends the run; from the menu a
        // press starts again at score 0, and the next landing gives score 1 while high stays 2 and
        // total keeps adding.
        Jump();
        Assert.Contains("score=2 high=2 total=4002", Program.State());
        Assert.StartsWith("state=DeathScreen", Do("wait 6"));

        Assert.Contains("score=0 high=2 total=4002", Do("click Menu", "wait 0.5", "down"));
        Do("up", "wait 0.6");
        Assert.Contains("score=1 high=2 total=4003", Program.State());
    }
}
