/*
 * Tests equipping effects and backgrounds in the shop, the item previews and the rarity colours.
 * UnlockAll opens six boxes directly through Scene.manager.OpenBox and waits 2.5 s, so each test
 * first clicks a still-locked item to show it refuses. The state string's effects= and background=
 * fields show what is equipped.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    static void UnlockAll()
    {
        for (int i = 0; i < 6; i++) Scene.manager.OpenBox();
        Do("wait 2.5");
    }

    static GameObject Background()
    {
        // Returns the first child of Scene.background, the background now in use, or null when it
        // has no children.
        foreach (Transform child in Scene.background.transform) return child.gameObject;
        return null;
    }

    [Fact]
    public void ChosenEffectsShowOnTheSafesAndPlayOnLanding()
    {
        // Clicking Fire while it is locked leaves effects=-; once unlocked, the same click equips
        // it and turns its button green.
        Assert.Contains("effects=-", Do("click Shop", "wait 0.5", "click FireButton", "click Back", "wait 0.5"));
        UnlockAll();
        Assert.Contains("effects=Fire", Do("click Shop", "wait 0.5", "click FireButton"));
        Assert.Equal(Color.green, Get<Image>("FireButton").color);

        Do("click Back", "wait 0.5");
        TapAndLand();
        // After landing, each safe shows only its Fire and SafeCollider children, and the top
        // row's particle system is playing.
        foreach (GameObject safe in GameObject.FindGameObjectsWithTag("Safe"))
        {
            foreach (Transform child in safe.transform) Assert.Equal(child.name == "Fire" || child.name == "SafeCollider", child.gameObject.activeSelf);
        }
        Assert.True(Row("TopRow").GetComponentInChildren<ParticleSystem>().IsAlive());

        // Clicking Fire again unequips it, and its button returns to its rarity colour.
        Assert.Contains("effects=-", Do("click Pause", "wait 0.5", "click Menu", "wait 0.5", "click Shop", "wait 0.5", "click FireButton"));
        Assert.Equal((Color)new Color32(255, 255, 25, 255), Get<Image>("FireButton").color);
    }

    [Fact]
    public void ChosenBackgroundReplacesTheCurrentOne()
    {
        Assert.Contains("background=Stars", Do("click Shop", "wait 0.5", "click Backgrounds", "click SpaceButton", "click Back", "wait 0.5"));
        UnlockAll();
        Do("click Shop", "wait 0.5", "click Backgrounds", "click SpaceButton");
        // Choosing Ocean replaces Space: Ocean's button turns green and Space's goes back to its
        // rarity colour.
        Assert.Contains("background=Ocean(Clone)", Do("click OceanButton"));
        Assert.Equal(Color.green, Get<Image>("OceanButton").color);
        Assert.Equal((Color)new Color32(255, 255, 25, 255), Get<Image>("SpaceButton").color);
        GameObject ocean = Background();
        // Clicking the equipped Ocean again keeps the same instance instead of spawning another.
        Do("click OceanButton");
        Assert.Same(ocean, Background());
    }

    [Fact]
    public void PointingAtAnItemPlaysItsPreview()
    {
        // Hovering Fire plays its preview, so its time advances over the next 0.1 s.
        Do("click Shop", "wait 0.5", "hover FireButton", "wait 0.1");
        ParticleSystem fire = Get<ParticleSystem>("Fire");
        float time = fire.time;
        Do("wait 0.1");
        Assert.True(fire.IsAlive() && fire.time > time);

        // Hovering Lightning starts that animator at speed 1 in its Particle state and stops Fire,
        // whose time then stays put.
        Do("hover LightningButton");
        Animator lightning = Get<Animator>("Lightning");
        Assert.Equal(1, lightning.speed);
        Assert.True(lightning.GetCurrentAnimatorStateInfo(0).IsName("Particle"));
        time = fire.time;
        Do("wait 0.1");
        Assert.False(fire.IsAlive());
        Assert.Equal(time, fire.time);

        // Switching tabs pauses Lightning at speed 0; Space's preview starts past 90 s and
        // advances with each wait until hovering Back freezes it.
        Do("click Backgrounds", "hover SpaceButton", "wait 0.3");
        Assert.Equal(0, lightning.speed);
        ParticleSystem space = Get<ParticleSystem>("Space");
        Assert.True(space.time > 90);
        time = space.time;
        Do("wait 0.1");
        Assert.Equal(time + 0.1f, space.time, 2);
        time = space.time;
        Do("hover Back", "wait 0.1");
        Assert.Equal(time, space.time);
    }

    [Fact]
    public void ItemsShowTheirRarityUntilUnlocked()
    {
        // Locked items show their rarity colours with the icon at 0.7 alpha; after one box the
        // unlocked item's icon is hidden at alpha 0.
        Color32[] colours = { new Color32(255, 255, 25, 255), new Color32(0, 0, 255, 255), new Color32(153, 0, 255, 255), new Color32(255, 128, 0, 255) };
        string[] items = { "FireButton", "SparksButton", "BubblesButton", "LightningButton" };
        for (int i = 0; i < items.Length; i++)
        {
            Assert.Equal((Color)colours[i], Get<Image>(items[i]).color);
            Assert.Equal(0.7f, Get<EffectButton>(items[i]).child.color.a);
        }
        Scene.manager.OpenBox();
        Do("wait 2.5");
        Assert.Equal(0, GameManager.unlockables.Find(r => r.isActivated).GetComponent<CustomizeButton>().child.color.a);
    }
}
