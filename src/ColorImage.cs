/*
 * Tints a UI Image and the material in colors whose name matches id to follow a color picker, and
 * briefly flashes that material when the target changes. Awake subscribes ColorChanged to the
 * picker and targets the material named "Player". SetColorObject restores the previous target if a
 * flash was started before, switches id, builds a gradient from green to the material's current
 * color, and starts Select. Select plays that gradient over about half a second, then sets the
 * material to the image color.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[RequireComponent(typeof(Image))]
public class ColorImage : MonoBehaviour
{
    public ColorPicker picker;

    public Material[] colors;

    Image image;
    string id;

    public HexColorField changeCol;

    bool selected = false;
    public Gradient grad;
    /// <summary>
    /// The color the current target returns to if its flash is stopped early.
    /// </summary>
    Color savedCol;
    private float gradTime;
    GradientColorKey[] colorKeys = new GradientColorKey[2];
    GradientAlphaKey[] alphaKeys = new GradientAlphaKey[2];
    Coroutine lastRoutine;
    void Awake()
    {
        image = GetComponent<Image>();
        picker.onValueChanged.AddListener(ColorChanged);
        id = "Player";
        foreach (Material mat_ in colors)
        {
            // If several materials share this name, the last one sets the gradient and savedCol.
            if (id == mat_.name)
            {
                changeCol.UpdateColor(ColorUtility.ToHtmlStringRGB(mat_.color));
                //alpha
                alphaKeys[0].alpha = 1;
                alphaKeys[0].time = 0;
                alphaKeys[1].time = 1;
                alphaKeys[1].alpha = 1;

                //color
                colorKeys[0].color = Color.green;
                colorKeys[0].time = 0;
                colorKeys[1].time = 1;
                colorKeys[1].color = mat_.color;
                grad.SetKeys(colorKeys, alphaKeys);
                savedCol = mat_.color;
            }
        }

    }

    void OnDestroy()
    {
        picker.onValueChanged.RemoveListener(ColorChanged);
    }

    void ColorChanged(Color newColor)
    {
        image.color = newColor;

        foreach (Material mat_ in colors)
        {
            if (mat_.name == id)
            {
                mat_.color = newColor;
                savedCol = newColor;
            }
        }
    }

    private IEnumerator Select()
    {
        gradTime = 0;
        selected = true;
        while (selected)
        {
            // The loop ends after the frame where time passes 0.5 seconds, and doubling the time
            // maps that half second onto the gradient's 0 to 1 range.
            if (gradTime > 0.5f)
            {
                selected = false;
            }

            foreach (Material mat_ in colors)
            {
                if (mat_.name == id)
                {
                    mat_.color = grad.Evaluate(gradTime * 2);
                }
            }
            // Unscaled time keeps the flash running even when Time.timeScale is zero.
            gradTime += Time.unscaledDeltaTime ;
            yield return null;
        }

        foreach (Material mat_ in colors)
        {
            if (mat_.name == id)
            {
                mat_.color = image.color;
            }
        }
    }
    public void SetColorObject(string nametag)
    {
        if (lastRoutine != null)
        {
            // A stopped flash leaves the old target at a gradient color, so it gets savedCol back
            // before id changes.
            StopCoroutine(lastRoutine);
            foreach (Material m in colors)
            {
                if (m.name == id)
                {
                    m.color = savedCol;
                }
            }
        }
        id = nametag;
        foreach (Material mat_ in colors)
        {
            if (mat_.name == nametag)
            {
                savedCol = mat_.color;
                changeCol.UpdateColor(ColorUtility.ToHtmlStringRGB(mat_.color));
                //alpha
                alphaKeys[0].alpha = 1;
                alphaKeys[0].time = 0;
                alphaKeys[1].time = 1;
                alphaKeys[1].alpha = 1;

                //color
                colorKeys[0].color = Color.green;
                colorKeys[0].time = 0;
                colorKeys[1].time = 1;
                colorKeys[1].color = mat_.color;
                grad.SetKeys(colorKeys, alphaKeys);

            }
        }

        // Keeping the handle lets the next call stop this flash.
        lastRoutine = StartCoroutine(Select());
    }

}
