/*
 * One shop tab. Clicking it asks the parent TabManager to select it, and Selected shows or hides
 * its panel and sets the tab's own Image alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tab : MonoBehaviour
{
    public GameObject panel;
    CustomizeButton[] children;
    TabManager parent;
    // Start is called before the first frame update
    void Start()
    {
        children = panel.GetComponentsInChildren<CustomizeButton>();
        parent = GetComponentInParent<TabManager>();
    }

    public void Clicked()
    {
        parent.SetTab(this);
    }
    public void Selected(bool selected)
    {
        // A tab selected while its panel is hidden becomes fully opaque and resets every
        // CustomizeButton on the panel; a panel that is already visible is left as is. Deselected
        // tabs drop to half alpha.
        if (selected && !panel.activeSelf)
        {
            panel.SetActive(selected);
            GetComponent<Image>().color = new Color(256, 256, 256, 1);
            foreach (CustomizeButton child in children) child.ResetButton();
        }
        else if (!selected) GetComponent<Image>().color = new Color(256, 256, 256, 0.5f);
        panel.SetActive(selected);
    }
    public void ResetPanel()
    {
        // Expects a ResetWhenTransitioning under the panel.
        panel.GetComponentInChildren<ResetWhenTransitioning>().ReturnToTop();
    }
}
