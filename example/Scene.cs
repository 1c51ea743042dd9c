using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built in code as its scene file would hold it: the objects, their tags and
/// components, the Inspector values, the prefabs and the listeners the Inspector would wire.
/// </summary>
public static class Scene
{
    static readonly string[] effects = { "Fire", "Sparks", "Bubbles", "Lightning" };

    public static GameManager manager;
    public static GameObject background;
    public static GameObject player;
    public static Material playerMaterial;
    public static ColorPicker picker;
    public static Text hex;
    public static LootBox box;

    /// <summary>
    /// Empties the world and the game's static lists, as a fresh launch has them, builds the scene
    /// and loads it.
    /// </summary>
    public static void Build()
    {
        Host.Reset();
        GameManager.dots.Clear();
        GameManager.rows.Clear();
        GameManager.unlockables.Clear();
        GameSection.sections = null;

        Make("Main Camera", null, 0, 0, "MainCamera").AddComponent<Camera>();
        GameObject gm = Make("GameManager", null, 0, 0, "GameManager");
        manager = gm.AddComponent<GameManager>();
        ConnectTransitionManager transitions = gm.AddComponent<ConnectTransitionManager>();
        transitions.wrapWhenTransition = new List<WrapWhenTransition>();
        transitions.speedWhenTransition = new List<SpeedWhenTransition>();
        manager.whoosh = Make("Whoosh", gm, 0, 0);
        manager.whoosh.AddComponent<Animator>();

        background = Make("Background", null, 0, 0, "Background");
        background.AddComponent<BackgroundManager>();
        Backdrop("Stars", background).Play();

        GameObject menu = Section("Menu", false, "Menu");
        Make("Tutorial", menu, 0, 0, "Tutorial");
        Button("Shop", menu, () => manager.ChooseState("Shop")).AddComponent<InGameButton>();
        Button("Box", menu, () => manager.ChooseState("LootBox")).AddComponent<InGameButton>();
        GameObject title = Make("Title", menu, 0, 5);
        title.AddComponent<Animator>();
        PlayAnimation animation = title.AddComponent<PlayAnimation>();
        animation.animName = "Bounce";
        title.AddComponent<TiltWindow>();
        title.AddComponent<Button>().onClick.AddListener(animation.Play);

        GameObject play = Section("Play", false);
        manager.displayScore = Label("Score", play);
        manager.displayHighScore = Label("HighScore", play);
        manager.displayTotalScore = Label("Total", play);
        manager.timer = Label("Timer", play);
        Button("Pause", play, manager.ToggleState).AddComponent<InGameButton>();

        GameObject pause = Section("Pause", true);
        Button("Resume", pause, manager.ToggleState);
        Button("Menu", pause, () => manager.ChooseState("Menu"));

        GameObject shop = Section("Shop", false, "Shop");
        Button("Back", shop, () => manager.ChooseState("Menu"));
        GameObject window = Make("Window", shop, 0, 0);
        window.AddComponent<TabManager>();
        GameObject effectsPanel = Tab("Effects", window);
        GameObject backgroundsPanel = Tab("Backgrounds", window);
        GameObject colorsPanel = Tab("Colors", window);
        string[] rarities = { "common", "rare", "epic", "legendary" };
        for (int i = 0; i < effects.Length; i++)
        {
            GameObject preview = Item<EffectButton, ResizeEffect>(effects[i], rarities[i], effectsPanel);
            if (effects[i] != "Lightning") Particles(preview, 1);
            else
            {
                preview.AddComponent<Animator>().stateLengths["Particle"] = 1;
                preview.AddComponent<SpriteRenderer>();
            }
        }
        string[] backgrounds = { "Space", "Ocean" };
        for (int i = 0; i < backgrounds.Length; i++)
        {
            GameObject preview = Item<BackgroundButton, ResizeBackground>(backgrounds[i], rarities[i], backgroundsPanel);
            Particles(preview, 1000);
            preview.AddComponent<SpeedUp>();
            preview.transform.parent.GetComponent<BackgroundButton>().background = Host.Prefab(Backdrop(backgrounds[i], null).gameObject);
        }
        picker = Make("Picker", colorsPanel, 0, 0).AddComponent<ColorPicker>();
        GameObject hexField = Make("Hex", colorsPanel, 0, 0);
        hex = hexField.AddComponent<Text>();
        playerMaterial = new Material { name = "Player" };
        GameObject swatch = Make("Swatch", colorsPanel, 0, 0);
        swatch.AddComponent<Image>();
        ColorImage colorImage = swatch.AddComponent<ColorImage>();
        colorImage.picker = picker;
        colorImage.colors = new[] { playerMaterial, new Material { name = "Trail", color = new Color(0, 1, 1) } };
        colorImage.changeCol = hexField.AddComponent<HexColorField>();
        colorImage.changeCol.picker = picker;
        colorImage.grad = new Gradient();
        Button("Player", colorsPanel, () => colorImage.SetColorObject("Player"));
        Button("Trail", colorsPanel, () => colorImage.SetColorObject("Trail"));

        GameObject lootBox = Section("LootBox", false);
        GameObject boxObject = Make("LootBox", lootBox, 0, 0, "LootBox");
        box = boxObject.AddComponent<LootBox>();
        boxObject.AddComponent<SpriteRenderer>();
        Animator boxAnimator = boxObject.AddComponent<Animator>();
        boxAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
        boxAnimator.stateLengths["Falling"] = 1;
        Button("Buy", boxObject, null);
        manager.effectAnnouncement = new[] { Label("Announcement", lootBox), Label("AnnouncementShadow", lootBox) };
        Button("Back", lootBox, () => manager.ChooseState("Menu"));

        GameObject death = Section("DeathScreen", true);
        GameObject deathText = Make("DeathText", death, 0, 0);
        deathText.AddComponent<Text>();
        deathText.AddComponent<Animator>();
        Button("Menu", death, () => manager.ChooseState("Menu"));

        GameObject open = Make("Open", null, 0, 0, "Open");
        OpenEffect openEffect = open.AddComponent<OpenEffect>();
        open.AddComponent<SpriteRenderer>();
        openEffect.gradC = Fade(new Color(1, 1, 0.1f));
        openEffect.gradR = Fade(new Color(0, 0, 1));
        openEffect.gradE = Fade(new Color(0.6f, 0, 1));
        openEffect.gradL = Fade(new Color(1, 0.5f, 0));
        openEffect.announcement = manager.effectAnnouncement;
        ParticleSystem.MainModule flash = Particles(Make("Flash", open, 0, 0), 1).main;
        flash.useUnscaledTime = true;

        Make("DeathIndicator", null, 0, 0, "DeathIndicator").AddComponent<Image>().color = new Color(1, 1, 1, 0);

        player = Make("Player", null, 0, -3, "Player");
        CharacterManager character = player.AddComponent<CharacterManager>();
        character.jumpSpeed = 15;
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Collider2D>().size = new Vector2(0.5f, 0.5f);
        GameObject body = Make("Body", player, 0, -3);
        body.AddComponent<KeepRotation>();
        body.AddComponent<SpriteRenderer>().material = playerMaterial;
        GameObject line = Make("Line", player, 0, -3);
        line.AddComponent<DrawLine>();
        line.AddComponent<LineRenderer>().material = colorImage.colors[1];
        line.AddComponent<Image>();

        RowManager top = Row("TopRow", "InitialTopRow", 3);
        RowManager bottom = Row("BottomRow", "InitialBottomRow", -3);
        top.otherManager = bottom;
        bottom.otherManager = top;
        bottom.hasPlayer = true;
        character.safe = bottom.GetComponentInChildren<Safe>().gameObject;

        Box("OOB", 0, 8, 40, 1);
        Box("OOB", 0, -8, 40, 1);
        Box("OOB", -13.5f, 0, 1, 20);
        Box("OOB", 13.5f, 0, 1, 20);
        Box("NoTeleport", 0, 13.5f, 40, 3);

        Host.Load();
    }

    static GameObject Make(string name, GameObject parent, float x, float y, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Section(string state, bool fades, string tag = "Untagged")
    {
        GameObject go = Make(state, null, 0, 0, tag);
        GameSection section = go.AddComponent<GameSection>();
        section.stateName = state;
        section.doesFade = fades;
        if (fades) go.AddComponent<Image>();
        return go;
    }

    static GameObject Button(string name, GameObject parent, Action onClick)
    {
        GameObject go = Make(name, parent, 0, 0);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return go;
    }

    static Text Label(string name, GameObject parent)
    {
        return Make(name, parent, 0, 0).AddComponent<Text>();
    }

    static ParticleSystem Particles(GameObject go, float duration)
    {
        ParticleSystem ps = go.AddComponent<ParticleSystem>();
        go.AddComponent<ParticleSystemRenderer>();
        ParticleSystem.MainModule main = ps.main;
        main.duration = duration;
        main.maxParticles = 20;
        return ps;
    }

    static ParticleSystem Backdrop(string name, GameObject parent)
    {
        GameObject go = Make(name, parent, 0, 0);
        go.AddComponent<SpeedWhenTransition>();
        go.AddComponent<WrapWhenTransition>().height = 7;
        return Particles(go, 1000);
    }

    static GameObject Tab(string name, GameObject window)
    {
        Tab tab = Button(name, window, null).AddComponent<Tab>();
        tab.GetComponent<Button>().onClick.AddListener(tab.Clicked);
        tab.panel = Make(name + "Panel", window, 0, 0);
        tab.panel.AddComponent<ScrollRect>();
        tab.panel.AddComponent<ResetWhenTransitioning>();
        return tab.panel;
    }

    // A locked shop item; returns its preview, the child named as its id. The resizer comes before
    // the button, so that the button keeps the resized scales it restores after an opening.
    static GameObject Item<T, TResize>(string id, string rarity, GameObject panel) where T : CustomizeButton where TResize : MonoBehaviour
    {
        GameObject go = new GameObject(id + "Button", typeof(RectTransform));
        go.transform.parent = panel.transform;
        go.AddComponent<Rarity>().rarity = rarity;
        go.AddComponent<Image>();
        go.AddComponent<Button>();
        go.AddComponent<SpriteMask>();
        go.AddComponent<TResize>();
        go.AddComponent<T>().child = Make("Overlay", go, 0, 0).AddComponent<SpriteRenderer>();
        return Make(id, go, 0, 0, "Effect");
    }

    static Gradient Fade(Color color)
    {
        Gradient grad = new Gradient();
        grad.SetKeys(new[] { new GradientColorKey(Color.white, 0), new GradientColorKey(color, 1) }, new[] { new GradientAlphaKey(1, 0), new GradientAlphaKey(0, 1) });
        return grad;
    }

    static RowManager Row(string name, string tag, float y)
    {
        GameObject row = Make(name, null, 0, y, tag);
        RowManager manager = row.AddComponent<RowManager>();
        foreach (float x in new float[] { -8, -4, 4, 8 })
        {
            GameObject dot = Make("Dot", row, x, y, "NotSafe");
            dot.AddComponent<Dots>();
            dot.AddComponent<Rigidbody2D>();
            dot.AddComponent<Collider2D>();
        }
        GameObject safe = Make("Safe", row, 0, y, "Safe");
        safe.AddComponent<Dots>();
        safe.AddComponent<Safe>();
        safe.AddComponent<Image>();
        safe.AddComponent<Rigidbody2D>();
        safe.AddComponent<Collider2D>();
        safe.AddComponent<AudioSource>();
        Make("SafeCollider", safe, 0, y, "SafeCollider");
        foreach (string id in effects)
        {
            GameObject effect = Make(id, safe, 0, y);
            ParticleSystem ps = Particles(effect, 1);
            if (id != "Sparks") continue;
            effect.AddComponent<RandomColor>().grad = Fade(new Color(1, 0, 0));
            ps.Play();
        }
        GameObject teleporter = Make("Telporter", row, -14, y);
        teleporter.AddComponent<Telporter>().teleport = Make("Respawn", row, 14, y);
        teleporter.AddComponent<Collider2D>().size = new Vector2(1, 2);
        return manager;
    }

    static void Box(string tag, float x, float y, float width, float height)
    {
        Make(tag, null, x, y, tag).AddComponent<Collider2D>().size = new Vector2(width, height);
    }
}
