using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does the host's part: builds the scene, then reads input lines from standard input, runs the
/// engine's frames for them and answers each with a state line.
/// </summary>
public static class Program
{
    static GameObject hovered;

    public static void Main(string[] args)
    {
        Start(args);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (Run(line)) Console.WriteLine(State());
            else Console.Error.WriteLine("unknown line, skipped: " + line);
        }
    }

    /// <summary>
    /// Launches the game; --android runs it as the Android app would.
    /// </summary>
    public static void Start(params string[] args)
    {
        Scene.Build();
        hovered = null;
        if (Array.IndexOf(args, "--android") >= 0) Application.platform = RuntimePlatform.Android;
    }

    /// <summary>
    /// Does what one input line asks of the host; false for a line it does not know.
    /// </summary>
    public static bool Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        try
        {
            switch (words[0])
            {
                case "wait":
                    for (int i = (int)Math.Round(Number(arg) * 60); i > 0; i--) Host.Frame();
                    return true;
                case "mouse":
                    string[] xy = arg.Split(' ');
                    Host.mousePosition = new Vector3(Number(xy[0]), Number(xy[1]), 0);
                    return true;
                case "down":
                    Host.held.Add(KeyCode.Mouse0);
                    Host.Frame();
                    return true;
                case "up":
                    Host.held.Remove(KeyCode.Mouse0);
                    Host.Frame();
                    return true;
                case "hover":
                    return Hover(Find(arg));
                case "click":
                    GameObject target = Find(arg);
                    if (!Hover(target)) return false;
                    Host.held.Add(KeyCode.Mouse0);
                    Host.Frame();
                    Host.held.Remove(KeyCode.Mouse0);
                    Button button = target.GetComponent<Button>();
                    Host.Frame(button == null ? null : (Action)button.onClick.Invoke);
                    return true;
                case "key":
                    KeyCode key = Enum.Parse<KeyCode>(arg);
                    Host.held.Add(key);
                    Host.Frame();
                    Host.held.Remove(key);
                    return true;
                case "color":
                    Scene.picker.CurrentColor = new Color(Hex(arg, 0), Hex(arg, 2), Hex(arg, 4));
                    return true;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
        }
        return false;
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static float Hex(string rgb, int at)
    {
        return int.Parse(rgb.Substring(at, 2), NumberStyles.HexNumber) / 255f;
    }

    /// <summary>
    /// The active object of that name; where several share it, the one in the current state's
    /// section.
    /// </summary>
    public static GameObject Find(string name)
    {
        List<GameObject> found = new List<GameObject>();
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform))) if (t.name == name) found.Add(t.gameObject);
        GameObject inSection = found.Find(go =>
        {
            GameSection section = go.GetComponentInParent<GameSection>();
            return section != null && section.stateName == GameManager.gameState;
        });
        return inSection != null || found.Count == 0 ? inSection : found[0];
    }

    // The pointer leaves what it was over and enters go, as the event system and the EventTriggers would tell them.
    static bool Hover(GameObject go)
    {
        if (go == null) return false;
        if (hovered != null)
        {
            foreach (IPointerExitHandler handler in hovered.GetComponents<IPointerExitHandler>()) handler.OnPointerExit(null);
            if (hovered.GetComponent<InGameButton>() != null) hovered.GetComponent<InGameButton>().NotHovering();
        }
        hovered = go;
        foreach (IPointerEnterHandler handler in go.GetComponents<IPointerEnterHandler>()) handler.OnPointerEnter(null);
        if (go.GetComponent<InGameButton>() != null) go.GetComponent<InGameButton>().Hovering();
        return true;
    }

    public static string State()
    {
        GameManager m = Scene.manager;
        RowManager row = GameManager.rows.Find(r => !r.hasPlayer);
        Text announce = Array.Find(m.effectAnnouncement, t => t.enabled);
        string background = "-";
        foreach (Transform child in Scene.background.transform) background = child.name;
        return "state=" + GameManager.gameState + " score=" + m.displayScore.text + " high=" + m.displayHighScore.text
            + " total=" + m.displayTotalScore.text + " timer=" + m.timer.text + " player=" + Point(Scene.player.transform.position)
            + " target=" + (row == null ? "-" : Point(row.GetComponentInChildren<Safe>().transform.position))
            + " unlocked=" + List(m.activatedNames) + " effects=" + List(m.names) + " background=" + background
            + " box=" + (Scene.box.on ? "on" : "off") + " announce=" + (announce == null ? "-" : announce.text)
            + " colour=" + ColorUtility.ToHtmlStringRGB(Scene.playerMaterial.color) + " hex=" + Scene.hex.text;
    }

    static string Point(Vector3 p)
    {
        return p.x.ToString("0.00", CultureInfo.InvariantCulture) + "," + p.y.ToString("0.00", CultureInfo.InvariantCulture);
    }

    static string List(List<string> items)
    {
        return items.Count == 0 ? "-" : string.Join(",", items);
    }
}
