/*
 * Keeps one selected tab among its child tabs and scrolls their panels back to the top;
 * GameSection calls it when the shop opens and closes.
 */
using UnityEngine;

public class TabManager : MonoBehaviour
{
    Tab[] tabs;
    ResetWhenTransitioning[] scroll;
    public Tab crntTab;
    void Awake()
    {
        tabs = GetComponentsInChildren<Tab>();
        print(tabs);
        scroll = GetComponentsInChildren<ResetWhenTransitioning>();
        for (int i = 0; i < tabs.Length; i++)
        { 
            // The first tab starts selected, so at least one Tab child is required.
            tabs[i].Selected(i == 0);
            
        }
        crntTab = tabs[0];
    }

    public void SetTab(Tab tab)
    {
        crntTab = tab;
        print(tabs);
        foreach (Tab t in tabs)
        {
            t.Selected(t == tab);
        }
    }
    public void ResetTabs()
    {
        print(scroll);
        foreach (Tab t in tabs)
        {
            print("resetttabs");
            t.ResetPanel();
        }
    }
    public void EnableAll()
    {
        // Shows every panel at once, each marked as selected.
        foreach (Tab t in tabs) t.Selected(true);
    }
    public void TurnOn()
    {
        // Scrolls every panel to the top, then selects the remembered tab again, hiding the
        // others.
        ResetTabs();
        SetTab(crntTab);
    }
}
