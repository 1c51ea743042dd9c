/*
 * Checks the active background during the landing transition: its particles run fast, then it
 * scrolls down by 6 and wraps once it passes its height.
 */
using UnityEngine;
using Xunit;

public class TransitionTests : GameTest
{
    [Fact]
    public void LandingSpeedsUpAndScrollsTheBackground()
    {
        GameObject stars = Find("Stars");
        ParticleSystem ps = stars.GetComponent<ParticleSystem>();
        TapAndLand();
        float time = ps.time;
        Do("wait 0.5");
        // Over the 0.5 s wait the stars' particle time advances by more than 0.8 s, so the
        // transition has sped it up.
        Assert.True(ps.time - time > 0.8f);
        Do("wait 0.6");
        Assert.Equal(-6, stars.transform.position.y, 3);

        // Below -height (7) it wraps up by twice the height.
        Jump();
        // The second landing moves it another 6, to -12, which is below -7, so it wraps up by 14
        // to 2.
        Assert.Equal(2, stars.transform.position.y, 3);
    }

    [Fact]
    public void AChosenBackgroundJoinsAndTheReplacedOneIsSkipped()
    {
        GameObject stars = Find("Stars");
        // With everything unlocked, choosing Ocean spawns Ocean(Clone); the landing speeds up and
        // scrolls Ocean, while the replaced Stars stays at y = 0.
        foreach (Rarity r in GameManager.unlockables) r.isActivated = true;
        Do("click Shop", "wait 0.5", "click Backgrounds", "click OceanButton", "click Back", "wait 0.5");
        GameObject ocean = Find("Ocean(Clone)");
        ParticleSystem ps = ocean.GetComponent<ParticleSystem>();
        TapAndLand();
        float time = ps.time;
        Do("wait 1.1");
        Assert.True(ps.time - time > 1.1f);
        Assert.Equal(-6, ocean.transform.position.y, 3);
        Assert.Equal(0, stars.transform.position.y);
    }
}
