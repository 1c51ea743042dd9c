/*
 * Scrolls this object's ScrollRect back to the top on request.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetWhenTransitioning : MonoBehaviour
{
    ScrollRect scroll;
    void Start()
    {
        scroll = GetComponent<ScrollRect>();
    }
    public void ReturnToTop()
    {
        // Objects without a ScrollRect ignore the call; a normalized position of (0, 1) means the
        // left edge and the top.
        if (scroll!=null)
        {
            print("Reset");
            scroll.normalizedPosition = new Vector2(0, 1);
        }
    }
}
