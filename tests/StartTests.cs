/*
 * Checks the first press in the menu: outside a button it starts a run, while on the Shop button
 * it opens the shop instead.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void PressInTheMenuStartsARun()
    {
        Assert.StartsWith("state=Menu", Program.State());
        // After the 0.5 s settle, a press starts Play at score 0, removes the tutorial and leaves
        // only SafeCollider-tagged children of each safe active, with every dot stopped.
        string state = Do("wait 0.5", "down");
        Assert.StartsWith("state=Play score=0 ", state);
        Assert.Null(Find("Tutorial"));
        foreach (GameObject safe in GameObject.FindGameObjectsWithTag("Safe"))
        {
            foreach (Transform child in safe.transform) Assert.Equal(child.CompareTag("SafeCollider"), child.gameObject.activeSelf);
        }
        foreach (Dots dot in GameManager.dots) Assert.Equal(0, dot.moveSpeed);

        // The player's row ignores the player; the other row does not.
        Transform bottomDot = Row("BottomRow").GetComponentInChildren<Dots>().transform;
        // A bottom-row dot on the player, whose row it is, does nothing, while a top-row dot in
        // the same place ends the run.
        bottomDot.position = Scene.player.transform.position;
        Assert.StartsWith("state=Play", Do("wait 0.1"));
        Row("TopRow").GetComponentInChildren<Dots>().transform.position = Scene.player.transform.position;
        Assert.StartsWith("state=DeathScreen", Do("wait 0.5"));
    }

    [Fact]
    public void PressOnTheShopButtonOpensTheShopInstead()
    {
        Assert.StartsWith("state=Shop", Do("wait 0.5", "click Shop", "wait 0.5"));
    }

}
