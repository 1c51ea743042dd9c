// Replaces the third-party colour picker's HexColorField class: it belongs to a picker; UpdateColor
// sets that picker's colour from an RRGGBB hex code, and the Text on its object shows the picker's
// colour as RRGGBB whenever it changes.
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class HexColorField : MonoBehaviour
{
    public ColorPicker picker;

    void Awake()
    {
        picker.onValueChanged.AddListener(ShowColor);
    }

    void ShowColor(Color color)
    {
        GetComponent<Text>().text = ColorUtility.ToHtmlStringRGB(color);
    }

    public void UpdateColor(string hex)
    {
        int rgb = int.Parse(hex, NumberStyles.HexNumber);
        picker.CurrentColor = new Color32((byte)(rgb >> 16), (byte)(rgb >> 8), (byte)rgb, 255);
    }
}
