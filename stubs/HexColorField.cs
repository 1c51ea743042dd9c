// Replaces the third-party colour picker's HexColorField class: it shows a colour's hex code in the
// Text on its object.
using UnityEngine;
using UnityEngine.UI;

public class HexColorField : MonoBehaviour
{
    public void UpdateColor(string hex)
    {
        GetComponent<Text>().text = hex;
    }
}
