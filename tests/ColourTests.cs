/*
 * Exercises the colour picker in the shop and the HSV helpers behind it. The shop tests enter a
 * hex value with the 'color' input line and read the state string, where colour= follows the
 * player part and hex= the value in the picker, then check the swatch, the body material and the
 * trail material. A standalone test wires a picker and its tester together outside the scene, and
 * a table test round-trips colours through HSVUtil.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ColourTests : GameTest
{
    [Fact]
    public void ThePickerPaintsTheChosenPart()
    {
        // With the player part selected, picking FF0000 turns the swatch red and leaves the body
        // on the shared Scene.playerMaterial.
        Assert.Contains("colour=FF0000 hex=FF0000", Do("click Shop", "wait 0.5", "click Colors", "color FF0000"));
        Assert.Equal(Color.red, Get<Image>("Swatch").color);
        Assert.Same(Scene.playerMaterial, Get<SpriteRenderer>("Body").material);
    }

    [Fact]
    public void ChoosingAPartFlashesItAndPaintsIt()
    {
        Do("click Shop", "wait 0.5", "click Colors", "color FF0000");
        // The trail's material is captured before the Trail part is chosen, so its colour can be
        // followed through the flash.
        Material trail = Get<LineRenderer>("Line").material;
        // Choosing Trail flashes it green at once; 0.6 s later it shows its stored cyan, which the
        // swatch and hex= also adopt.
        Assert.Contains("colour=FF0000 hex=00FFFF", Do("click Trail"));
        Assert.Equal(Color.green, trail.color);
        Do("wait 0.6");
        Assert.Equal(new Color(0, 1, 1), trail.color);
        Assert.Equal(new Color(0, 1, 1), Get<Image>("Swatch").color);
        // A new colour now reaches only the trail, while colour= for the player stays FF0000.
        Assert.Contains("colour=FF0000 hex=0000FF", Do("color 0000FF"));
        Assert.Equal(new Color(0, 0, 1), trail.color);

        // Choosing the other part back leaves both with their own colours.
        Assert.Contains("colour=FF0000 hex=FF0000", Do("click Player", "wait 0.6"));
        Assert.Equal(Color.red, Get<Image>("Swatch").color);
        Assert.Equal(new Color(0, 0, 1), trail.color);

        // Choosing another part mid-flash puts the flashing one back first.
        Assert.DoesNotContain("colour=FF0000", Do("click Player", "wait 0.1"));
        Assert.Contains("colour=FF0000", Do("click Trail"));
    }

    [Fact]
    public void TheSampleTesterFollowsItsPicker()
    {
        // Builds one GameObject carrying a picker, a renderer with its own material and a tester
        // that points at both.
        GameObject sample = new GameObject("Sample");
        ColorPicker picker = sample.AddComponent<ColorPicker>();
        SpriteRenderer renderer = sample.AddComponent<SpriteRenderer>();
        renderer.material = new Material();
        ColorPickerTester tester = sample.AddComponent<ColorPickerTester>();
        tester.renderer = renderer;
        tester.picker = picker;
        // Setting tester.Color reaches the picker and the material after a 0.02 s wait, while
        // setting picker.CurrentColor afterwards updates the material and tester.Color without
        // waiting.
        tester.Color = new Color(0, 0, 1);
        Do("wait 0.02");
        Assert.Equal(new Color(0, 0, 1), picker.CurrentColor);
        Assert.Equal(new Color(0, 0, 1), renderer.material.color);
        picker.CurrentColor = Color.green;
        Assert.Equal(Color.green, renderer.material.color);
        Assert.Equal(Color.green, tester.Color);
    }

    [Fact]
    public void HsvConversionRoundTrips()
    {
        // Each colour is paired with its expected H in degrees, S in 0..1 and V; grey at 0.5
        // expects V = 127/255 and orange (1, 0.5, 0) expects H = 60·127/255 ≈ 29.88, so 0.5 is
        // taken as 127 of 255.
        Color[] colours = { Color.red, Color.green, new Color(0, 0, 1), new Color(0.5f, 0.5f, 0.5f), new Color(1, 0.5f, 0) };
        double[,] hsv = { { 0, 1, 1 }, { 120, 1, 1 }, { 240, 1, 1 }, { 0, 0, 127 / 255.0 }, { 60 * 127 / 255.0, 1, 1 } };
        for (int i = 0; i < colours.Length; i++)
        {
            HsvColor converted = HSVUtil.ConvertRgbToHsv(colours[i]);
            Assert.Equal(hsv[i, 0], converted.H, 6);
            Assert.Equal(hsv[i, 1], converted.S, 6);
            Assert.Equal(hsv[i, 2], converted.V, 6);
            // Converting back with alpha 1 must match the input to two decimals, which absorbs
            // that 127/255 rounding.
            Color back = HSVUtil.ConvertHsvToRgb(converted.H, converted.S, converted.V, 1);
            Assert.Equal(colours[i].r, back.r, 2);
            Assert.Equal(colours[i].g, back.g, 2);
            Assert.Equal(colours[i].b, back.b, 2);
        }
        // ToString prints H, S and V with two decimals each inside braces.
        Assert.Equal("{120.00,0.50,1.00}", new HsvColor(120, 0.5, 1).ToString());
    }
}
