/*
 * Checks standalone behaviours of scene objects by driving the game through GameTest's Do, Row and
 * Find helpers and reading transforms, renderers, animators and particle systems. It covers dot
 * movement and wrapping, the safe trading places with a dot, the upright body, the tilting title,
 * the shop previews' load-time setup, spark colours and the title animation. Each test starts from
 * a fresh Program.Start in the base constructor, so tests that need moving dots first call
 * TapAndLand and then wait out the row swap.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BehaviourTests : GameTest
{
    /// <summary>
    /// Finds the unlockable with the given id and returns the transform of its first ParticleSystem
    /// child; List.Find yields null for an unknown id, so a wrong id fails with a
    /// NullReferenceException rather than an assertion.
    /// </summary>
    static Transform Preview(string id)
    {
        return GameManager.unlockables.Find(r => r.id == id).GetComponentInChildren<ParticleSystem>().transform;
    }

    [Fact]
    public void DotsMoveWrapAroundAndResetInTheMenu()
    {
        TapAndLand();
        // The 1.1 s wait lets the rows finish swapping after the landing, by which time the bottom
        // row's dots have been given a nonzero speed.
        Do("wait 1.1");
        Dots dot = Row("BottomRow").GetComponentInChildren<Dots>();
        float x = dot.transform.position.x;
        Do("wait 0.02");
        // Over the 0.02 s wait the dot moves toward negative x by moveSpeed / 15, compared to four
        // decimal places.
        Assert.Equal(x - dot.moveSpeed / 15, dot.transform.position.x, 4);
        // Placing the dot just past the left edge at -13.8 makes it wrap, so a tenth of a second
        // later it must be beyond x = 12 on the right.
        dot.transform.position = new Vector3(-13.8f, dot.transform.position.y, 0);
        Do("wait 0.1");
        Assert.True(dot.transform.position.x > 12);

        // Marking the player launched and putting it on the top row's teleporter sends it to x =
        // -14.
        Scene.player.GetComponent<CharacterManager>().isLaunched = true;
        Scene.player.transform.position = Row("TopRow").GetComponentInChildren<Telporter>().transform.position;
        Do("wait 0.5");
        Assert.Equal(-14, Scene.player.transform.position.x);

        Assert.StartsWith("state=Menu", Do("click Menu", "wait 0.5"));
        // Returning to the menu resets every row: its dots go back to -8, -4, 4, 8, 0 in child
        // order, and every speed is zero.
        foreach (RowManager row in GameManager.rows)
        {
            Assert.Equal(new float[] { -8, -4, 4, 8, 0 }, row.GetComponentsInChildren<Dots>().Select(d => d.transform.position.x));
            Assert.All(row.GetComponentsInChildren<Dots>(), d => Assert.Equal(0, d.moveSpeed));
        }
    }

    [Fact]
    public void ASafeLeavingTheViewTradesPlacesWithADotUnlessItMayNot()
    {
        // Moving the top row's safe to x = -13 makes it trade places with a dot, so the safe lands
        // on one of the four dot slots and some dot ends up at -13.
        Transform safe = Row("TopRow").GetComponentInChildren<Safe>().transform;
        safe.position = new Vector3(-13, 3, 0);
        Do("wait 0.02");
        Assert.Contains(safe.position.x, new float[] { -8, -4, 4, 8 });
        Assert.Contains(Row("TopRow").GetComponentsInChildren<Dots>(), d => d.transform.position.x == -13);

        Transform zone = Find("NoTeleport").transform;
        zone.position = safe.position;
        Do("wait 0.1");
        float x = safe.position.x;
        // Moving the safe and the NoTeleport zone up by 20 together takes the safe out of view
        // while the zone still covers it, so this time its x must not change.
        safe.position += new Vector3(0, 20, 0);
        zone.position += new Vector3(0, 20, 0);
        Do("wait 0.1");
        Assert.Equal(x, safe.position.x);
    }

    [Fact]
    public void TheBodyStaysUpright()
    {
        // Aiming at (4, 3) rotates the player, so its rotation quaternion's w moves away from 1,
        // while the Body child's world rotation stays at identity with w = 1.
        Do("mouse 960 540");
        Aim(new Vector3(4, 3, 0));
        Assert.NotEqual(1, Scene.player.transform.rotation.w, 3);
        Assert.Equal(1, Find("Body").transform.rotation.w, 5);
    }

    [Fact]
    public void TheTitleTiltsTowardThePointer()
    {
        Transform title = Find("Title").transform;
        // The pointer 480 px right of the 960,540 centre tilts the title about y;
        // 2·asin(q.y)·180/π turns the quaternion component back into degrees, expected 2.5, with
        // no tilt about x, and back at the centre the tilt returns to 0.
        Do("mouse 1440 540", "wait 2");
        Assert.Equal(2.5, 2 * Math.Asin(title.localRotation.y) * 180 / Math.PI, 2);
        Assert.Equal(0, title.localRotation.x, 5);
        Do("mouse 960 540", "wait 2");
        Assert.Equal(0, title.localRotation.y, 3);
    }

    [Fact]
    public void PreviewsAreResizedAndMaskedAtLoad()
    {
        // Fire's preview is halved in scale, runs on unscaled time, shows only inside a sprite
        // mask and draws on the Foreground sorting layer.
        Transform fire = Preview("Fire");
        Assert.Equal(0.5f, fire.localScale.x);
        Assert.True(fire.GetComponent<ParticleSystem>().main.useUnscaledTime);
        Assert.Equal(SpriteMaskInteraction.VisibleInsideMask, fire.GetComponent<ParticleSystemRenderer>().maskInteraction);
        Assert.Equal("Foreground", fire.GetComponent<ParticleSystemRenderer>().sortingLayerName);
        // Lightning's preview is an Animator rather than a particle system, so its scale stays 1
        // and its update mode is UnscaledTime.
        Animator lightning = GameManager.unlockables.Find(r => r.id == "Lightning").GetComponentInChildren<Animator>();
        Assert.Equal(1, lightning.transform.localScale.x);
        Assert.Equal(AnimatorUpdateMode.UnscaledTime, lightning.updateMode);
        Assert.Equal(SpriteMaskInteraction.VisibleInsideMask, lightning.GetComponent<SpriteRenderer>().maskInteraction);

        // Space's preview is scaled to a third and stays on scaled time, still drawing on
        // Foreground.
        Transform space = Preview("Space");
        Assert.Equal(1 / 3f, space.localScale.x, 5);
        Assert.False(space.GetComponent<ParticleSystem>().main.useUnscaledTime);
        Assert.Equal("Foreground", space.GetComponent<ParticleSystemRenderer>().sortingLayerName);
    }

    [Fact]
    public void SparksTakeOneColourFromTheirGradient()
    {
        // GetParticles must return exactly 20 from the first RandomColor object in the top row
        // before the colours are compared.
        Transform sparks = Row("TopRow").GetComponentsInChildren<RandomColor>()[0].transform;
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[20];
        Assert.Equal(20, sparks.GetComponent<ParticleSystem>().GetParticles(particles));
        Color colour = particles[0].startColor;
        // Every particle shares the first one's start colour, which has full red and equal green
        // and blue.
        Assert.All(particles, p => Assert.Equal(colour, p.startColor));
        Assert.Equal(1, colour.r);
        Assert.Equal(colour.g, colour.b);
    }

    [Fact]
    public void TheTitlePlaysItsAnimation()
    {
        // Invoking the Title button's onClick directly puts layer 0 of its Animator into the
        // Bounce state at once, without any wait.
        Get<Button>("Title").onClick.Invoke();
        Assert.True(Get<Animator>("Title").GetCurrentAnimatorStateInfo(0).IsName("Bounce"));
    }
}
