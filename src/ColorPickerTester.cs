using UnityEngine;

/// <summary>
/// Serializable so Unity can save this event and its Inspector listeners.
/// </summary>
[System.Serializable]
public class ColorChangedEvent : UnityEngine.Events.UnityEvent<Color>
{
}

public class HSVChangedEvent : UnityEngine.Events.UnityEvent<float, float, float>
{
}

public class ColorPickerTester : MonoBehaviour
{
    public Renderer renderer;
    public ColorPicker picker;
    public Color Color = Color.red;

    // Use this for initialization
    void Start()
    {
        // Add listner to picker
        picker.onValueChanged.AddListener(color =>
        {
            // Renderer.material gives this renderer its own material copy, so sharers keep their
            // colour.
            renderer.material.color = color;
            Color = color;
        });
        // Set Color
        renderer.material.color = picker.CurrentColor;
        picker.CurrentColor = Color;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
