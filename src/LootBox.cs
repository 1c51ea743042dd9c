/*
 * Loot box buy button that costs 50 points. A click takes the points, asks GameManager to open a
 * box and hides the box until LoadBox shows it again. The box is usable (on) only when the player
 * can afford it and not every unlockable is activated. Hover animations play only while the
 * Falling animation is not playing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class LootBox : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    Button button;
    Animator anim;
    SpriteRenderer sprite;
    public bool on;
    GameManager manager;
    int costToOpen;
    void Start()
    {
        costToOpen = 50;
        manager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        sprite = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
        button = GetComponentInChildren<Button>();
        button.onClick.AddListener(()=> BuyThing());
        UpdateBox();
    }
    void BuyThing()
    {
        // The click listener is removed before buying, so further clicks do nothing until
        // EnableButton adds it back, which OpenEffect does when the reveal ends.
        if (on && !manager.isOpening) 
        {
            DisableButton();
            manager.SubtractPoints(costToOpen);
            manager.OpenBox();
            TurnOff();
        }       
    }
    public void UpdateBox()
    {
        // Only the counts are compared; for example, with 12 unlockables and 12 activated names
        // the box stays off.
        if (manager.HasEnoughPoints(costToOpen) && GameManager.unlockables.Count != manager.activatedNames.Count)
        {
            on = true;
            sprite.color = new Color32(200, 200, 200, 255);
        }
        else
        {
            on = false;
            sprite.color = new Color(255f, 255f, 255f, 1f);
        }
    }
    public void LoadBox()
    {
        anim.Play("Falling", -1, 0f);
        sprite.enabled = true;
        UpdateBox();
    }
    public void TurnOff()
    {
        sprite.enabled = false;
        on = false;
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        // Hover is ignored while Falling plays, and when the box is off, a hover only rechecks
        // whether it can be afforded.
        if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Falling"))
        {
            if (on) anim.Play("Hover", -1, 0f);
            else UpdateBox();
        }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Falling"))
        {
            if (on) anim.Play("UnHover", -1, 0f);
            else UpdateBox();
        }
    }
    public void DisableButton() { button.onClick.RemoveAllListeners(); }
    public void EnableButton() { button.onClick.AddListener(()=> BuyThing()); }
}
