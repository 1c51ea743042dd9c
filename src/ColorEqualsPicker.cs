using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Empty behaviour that holds no state.
/// </summary>
public class ColorEqualsPicker : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
