/*
 * Slides or fades a UI section in and out as GameManager.gameState changes, and adds each instance
 * to the shared static sections list. A slide section moves between its starting position and a
 * spot 14 units below it. A fading section eases its Image alpha between 0 and 0.5 and is
 * deactivated once hidden. A change fits this sequence: PreChangeSetUp, then repeated ChangeStates
 * calls that each take one SmoothDamp step, then SetFinalPos, which snaps the section to its
 * target and runs the arrival or departure actions for its stateName.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameSection : MonoBehaviour
{
    Vector2 originalPos;
    Vector2 offScreen;
    /// <summary>
    /// velocity and fvelocity carry SmoothDamp's running speed from one ChangeStates call to the
    /// next, so a transition moves forward only when ChangeStates is called each frame.
    /// </summary>
    Vector2 velocity;
    float fvelocity;
    GameManager manager;
    public string stateName;
    public bool doesFade;
    public static List<GameSection> sections;

    private void Awake()
    {
        // The static list is shared by every section and is created by whichever section wakes
        // first.
        if (sections == null) sections = new List<GameSection>();
        manager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        originalPos = transform.position;
        sections.Add(this);
        // Computed in Awake before any state change has moved the object, so originalPos is the
        // layout position; for example, a section at (0, 2) hides at (0, -12).
        offScreen = originalPos + Vector2.down * 14;
    }
    private void Start()
    {
        // Sections that don't match the starting state are hidden at once rather than animated.
        if (GameManager.gameState != stateName) 
        {
            if (!doesFade) transform.position = offScreen;
            else
            {
                Image img = gameObject.GetComponent<Image>();
                img.color = new Color(img.color.r, img.color.g, img.color.b, 0);
                gameObject.SetActive(false);
            }
        }
        
    }
    public void PreChangeSetUp()
    {
        if (GameManager.gameState == stateName)
        {
            // When DeathScreen is entering, its animator stays off until SetFinalPos turns it back
            // on.
            if (stateName == "DeathScreen")GetComponentInChildren<Animator>(true).enabled = false;
            if (stateName == "Shop") GetComponentInChildren<TabManager>().TurnOn();
        }     
        else 
        {
            // The Menu's Tutorial children are hidden while it leaves; SetFinalPos reactivates
            // every child when the Menu returns.
            if (stateName == "Menu") foreach (Transform child in transform) if (child.CompareTag("Tutorial")) child.gameObject.SetActive(false);
            if (stateName == "Shop") GetComponentInChildren<TabManager>().ResetTabs();
        }
    }
    public void ChangeStates(float duration)
    {
        if (doesFade) FadeChange(duration);
        else SlideChange(duration);
    }
    void FadeChange(float duration)
    {
        Image img = gameObject.GetComponent<Image>();
        if (GameManager.gameState != stateName)
        {
            // Leaving: alpha eases toward 0, and the death text follows the same alpha; the text
            // is found even if it is inactive.
            float alpha = Mathf.SmoothDamp(img.color.a, 0, ref fvelocity, duration);
            img.color = new Color(img.color.r, img.color.g, img.color.b, alpha);
            if (stateName == "DeathScreen")
            {
                Text deathText = GetComponentInChildren<Text>(true);
                deathText.color = new Color(deathText.color.r, deathText.color.g, deathText.color.b, alpha);
            }
        } 
        else
        {
            // Entering: the object must be active before its fade toward half alpha can be seen.
            gameObject.SetActive(true);
            float alpha = Mathf.SmoothDamp(img.color.a, 0.5f, ref fvelocity, duration);
            img.color = new Color(img.color.r, img.color.g, img.color.b, alpha);
            if (stateName == "DeathScreen")
            {
                GetComponentInChildren<Animator>().enabled = false;
                Text deathText = GetComponentInChildren<Text>();
                deathText.color = new Color(deathText.color.r, deathText.color.g, deathText.color.b, alpha);
            }
        }
        
    }
    void SlideChange(float duration)
    {
        if (GameManager.gameState != stateName)
        {
            // While leaving, the Shop tabs are reset, or the loot box turned off, on every step
            // rather than only once.
            transform.position = Vector2.SmoothDamp(transform.position, offScreen, ref velocity, duration);
            if (stateName == "Shop") GetComponentInChildren<TabManager>().ResetTabs();
            else if (stateName == "LootBox") 
            {
                GetComponentInChildren<LootBox>().TurnOff();
            }
        }
        else transform.position = Vector2.SmoothDamp(transform.position, originalPos, ref velocity, duration);
    }
    public void SetFinalPos()
    {
        if (GameManager.gameState == stateName)
        {
            if (!doesFade) transform.position = originalPos;
            // Turns the animator back on after it was held off during the change.
            if (stateName == "DeathScreen") GetComponentInChildren<Animator>().enabled = true;
            if (stateName == "LootBox") GetComponentInChildren<LootBox>().LoadBox();
            else if (stateName == "Menu") foreach (Transform child in transform) child.gameObject.SetActive(true);
        }
        else 
        {
            // Fading sections end inactive, and slide sections end exactly at offScreen, because
            // SmoothDamp only approaches its target.
            if (doesFade) gameObject.SetActive(false);
            else
            {
                transform.position = offScreen;
                if (stateName == "Shop") GetComponentInChildren<TabManager>().EnableAll();
            }
        }
        
    }
}
