/*
 * Tests the screen changes between Menu, Shop, LootBox, Pause, Play and DeathScreen. Section finds
 * the GameSection whose stateName matches, and each change is given 0.5 s to slide or fade before
 * its sections are checked: the shown one sits at the origin and the others at y = -14. Shop and
 * Pause set Time.timeScale to 0, and Resume sets it back to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : GameTest
{
    static GameObject Section(string state)
    {
        return GameSection.sections.Find(s => s.stateName == state).gameObject;
    }

    [Fact]
    public void ShopAndLootBoxSlideInAndBackToTheMenu()
    {
        // Nudging a dot and tinting the death indicator first shows that returning to the menu
        // resets both: the dot back to -8 and the indicator's alpha to 0.
        Transform dot = Row("TopRow").GetComponentInChildren<Dots>().transform;
        dot.position += Vector3.right;
        Get<Image>("DeathIndicator").color = new Color(1, 1, 1, 0.6f);

        Assert.StartsWith("state=Shop", Do("click Shop", "wait 0.5"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(Vector3.zero, Section("Shop").transform.position);
        foreach (string other in new[] { "Menu", "Play", "LootBox" }) Assert.Equal(-14, Section(other).transform.position.y, 3);
        Assert.NotNull(Find("EffectsPanel"));
        // Only the current tab's panel can be found; without a previous choice that is Effects.
        Assert.Null(Find("BackgroundsPanel"));

        Assert.StartsWith("state=Menu", Do("click Back", "wait 0.5"));
        Assert.NotNull(Find("Tutorial"));
        Assert.Equal(-8, dot.position.x);
        Assert.Equal(0, Get<Image>("DeathIndicator").color.a);

        Assert.StartsWith("state=LootBox", Do("click Box", "wait 0.5"));
        Assert.Equal(Vector3.zero, Section("LootBox").transform.position);
        Assert.Equal(-14, Section("Shop").transform.position.y, 3);
        Assert.StartsWith("state=Menu", Do("click Back", "wait 0.5"));
        Assert.Equal(Vector3.zero, Section("Menu").transform.position);
    }

    [Fact]
    public void PauseFreezesTheRunAndResumesOrLeaves()
    {
        TapAndLand();
        Assert.StartsWith("state=Pause", Do("click Pause", "wait 0.5"));
        Assert.True(Section("Pause").activeSelf);
        // After 0.5 s the Pause overlay has faded to about half alpha with time stopped; Resume
        // restores time scale 1 and deactivates it.
        Assert.Equal(0.5f, Section("Pause").GetComponent<Image>().color.a, 1);
        Assert.Equal(0, Time.timeScale);

        Assert.StartsWith("state=Play", Do("click Resume", "wait 0.5"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(Section("Pause").activeSelf);

        Assert.StartsWith("state=Menu", Do("click Pause", "wait 0.5", "click Menu", "wait 0.5"));
    }

    [Fact]
    public void DeathScreenFadesInAndReturnsToTheMenu()
    {
        Do("mouse 960 540");
        Aim(new Vector3(0, -10, 0));
        Do("up");
        while (GameManager.gameState != "DeathScreen") Do("wait 0.02");
        Animator animator = Get<Animator>("DeathText");
        Assert.False(animator.enabled);
        Do("wait 0.5");
        Assert.True(animator.enabled);
        Assert.Equal(0.5f, Section("DeathScreen").GetComponent<Image>().color.a, 1);
        Assert.Equal(0.5f, Get<Text>("DeathText").color.a, 1);

        Assert.StartsWith("state=Menu", Do("click Menu", "wait 0.5"));
        Assert.False(Section("DeathScreen").activeSelf);
    }

    [Fact]
    public void RequestsDuringATransitionAreIgnored()
    {
        // Back, sent while the slide to the Shop is still running, is dropped, so the state ends
        // at Shop.
        Assert.StartsWith("state=Shop", Do("click Shop", "click Back", "wait 0.5"));
    }

    [Fact]
    public void TheShopShowsTheLastTabScrolledToTheTop()
    {
        Do("click Shop", "wait 0.5", "click Backgrounds");
        GameObject backgrounds = Find("BackgroundsPanel");
        Assert.Null(Find("EffectsPanel"));
        Assert.Null(Find("ColorsPanel"));
        Assert.Equal(0.5f, Get<Image>("Effects").color.a);
        Assert.Equal(0.5f, Get<Image>("Colors").color.a);
        Assert.Equal(1, Get<Image>("Backgrounds").color.a);

        // Scrolling to the bottom and reopening the Shop keeps Backgrounds as the tab but resets
        // its scroll to the top at (0, 1).
        backgrounds.GetComponent<ScrollRect>().normalizedPosition = Vector2.zero;
        Do("click Back", "wait 0.5", "click Shop", "wait 0.5");
        Assert.True(backgrounds.activeSelf);
        Assert.Null(Find("EffectsPanel"));
        Assert.Null(Find("ColorsPanel"));
        Assert.Equal(new Vector2(0, 1), backgrounds.GetComponent<ScrollRect>().normalizedPosition);
    }

    [Fact]
    public void HoveringAnInGameButtonKeepsAPressFromActing()
    {
        // A press over the Shop button in the menu does not start a run, but one over the Title
        // does.
        Assert.StartsWith("state=Menu", Do("hover Shop", "down", "up", "wait 0.1"));
        Assert.StartsWith("state=Play", Do("hover Title", "down"));
        Do("up", "wait 1.6");

        DrawLine line = Get<DrawLine>("Line");
        // During play, a press over Pause draws no aim line, while one over the Score label does.
        Do("hover Pause", "down", "wait 0.1");
        Assert.False(line.lineIsDrawn);
        Do("up", "hover Score", "down", "wait 0.1");
        Assert.True(line.lineIsDrawn);
    }
}
