// Replaces the third-party colour picker's ColorPicker class (its wheel is not part of this
// project): it keeps the current colour and tells its listeners when it is set.
using UnityEngine;

public class ColorPicker : MonoBehaviour
{
    Color color = Color.white;

    public ColorChangedEvent onValueChanged = new ColorChangedEvent();

    public Color CurrentColor
    {
        get { return color; }
        set
        {
            color = value;
            onValueChanged.Invoke(value);
        }
    }
}
