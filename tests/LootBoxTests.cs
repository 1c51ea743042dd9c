/*
 * Tests buying from the loot box, the flash and reveal that follow, skipping them, and drawing
 * each locked item only once. OnlyLocked marks every other unlockable as activated and slides to
 * the box screen, so a purchase must draw the named item. The state string's total, unlocked, box
 * and announce fields show the spend, the drawn item and how far the reveal has got.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LootBoxTests : GameTest
{
    // Leaves only this item locked, so that the box must draw it.
    static CustomizeButton OnlyLocked(string id)
    {
        // Activates every unlockable except the given id; the 1.5 s wait lets the slide to the box
        // screen finish before the caller clicks Buy.
        foreach (Rarity r in GameManager.unlockables) r.isActivated = r.id != id;
        Do("click Box", "wait 1.5");
        return GameManager.unlockables.Find(r => r.id == id).GetComponent<CustomizeButton>();
    }

    [Fact]
    public void BuyingFlashesThenRevealsTheItem()
    {
        CustomizeButton fire = OnlyLocked("Fire");
        Vector3 size = fire.transform.localScale;
        Transform preview = fire.GetComponentInChildren<ParticleSystem>().transform;
        Vector3 previewSize = preview.localScale;
        // One purchase takes the starting total of 4000 down to 3950 and records Fire as unlocked
        // before any announcement appears.
        Assert.Contains("total=3950 timer=5 player=0.00,-3.00 target=0.00,3.00 unlocked=Fire effects=- background=Stars box=off announce=-", Do("click Buy"));
        // While the flash plays, the drawn item's child is hidden at alpha 0 and the manager is
        // opening.
        Assert.Equal(0, fire.child.color.a);
        Assert.True(Scene.manager.isOpening);
        SpriteRenderer flash = Get<SpriteRenderer>("Open");
        ParticleSystem burst = Get<ParticleSystem>("Flash");
        Do("wait 0.5");
        // The flash sprite's colour follows the OpenEffect gradient at the burst's time, one
        // unscaled frame earlier.
        Color expected = Get<OpenEffect>("Open").gradC.Evaluate(burst.time - Time.unscaledDeltaTime);
        Assert.True(flash.enabled);
        Assert.Equal(expected.b, flash.color.b, 3);
        Assert.Equal(expected.a, flash.color.a, 3);

        // By 1.2 s the flash is off, the announcement shows and the item has grown to four times
        // its size.
        Assert.Contains("box=off announce=Effect unlocked!", Do("wait 0.7"));
        Assert.False(flash.enabled);
        Assert.Equal(size * 4, fire.transform.localScale);

        // A second click ends the reveal without buying.
        Assert.Contains("total=3950", Do("click Buy"));
        Assert.False(Scene.manager.isOpening);
        Assert.Equal(size, fire.transform.localScale);
        Assert.Equal(previewSize, preview.localScale);
        Assert.Contains("total=3900", Do("wait 1.2", "click Buy"));
    }

    [Fact]
    public void AClickDuringTheFlashSkipsIt()
    {
        OnlyLocked("Space");
        // The first click on Buy starts the flash; a second one skips straight to the result,
        // applying Space as the background, re-enabling the box and turning its button green.
        Assert.Contains("background=Stars box=off announce=-", Do("click Buy"));
        Assert.True(Get<SpriteRenderer>("Open").enabled);
        Assert.Contains("total=3950 timer=5 player=0.00,-3.00 target=0.00,3.00 unlocked=Space effects=- background=Space(Clone) box=on announce=Background unlocked!", Do("click Buy"));
        Assert.False(Get<SpriteRenderer>("Open").enabled);
        Assert.Equal(Color.green, Get<UnityEngine.UI.Image>("SpaceButton").color);
    }

    [Fact]
    public void EachBoxUnlocksANewItemUntilNoneAreLeft()
    {
        // Six purchases each draw a name not seen before from activatedNames, spending 300 down to
        // 3700; a seventh finds nothing left, charges nothing and leaves the box off.
        Do("click Box", "wait 1.5");
        List<string> seen = new List<string>();
        for (int i = 0; i < 6; i++)
        {
            Do("click Buy", "wait 2.5");
            string id = Scene.manager.activatedNames[i];
            Assert.DoesNotContain(id, seen);
            seen.Add(id);
        }
        Assert.Equal(6, seen.Count);
        Assert.Contains("total=3700", Program.State());
        Assert.Contains("total=3700", Do("click Buy", "wait 2.5"));
        Assert.Contains("box=off", Program.State());
    }
}
