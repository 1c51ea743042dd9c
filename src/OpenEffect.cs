/*
 * Plays the loot box opening. Open restarts the child particle systems, picks a gradient from the
 * unlock's rarity and starts the PlayOpen coroutine. While the first particle system runs, the
 * sprite's colour follows the gradient by its progress. When that system ends, or on a mouse
 * release, EndFlash stops the particles, hides the sprite, starts the unlocked item's animation
 * and shows the announcement texts. Reveal then ends the loop, clears GameManager.isOpening and
 * reloads the box, and the box's buy button is re-enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OpenEffect : MonoBehaviour
{
    SpriteRenderer sprite;
    ParticleSystem[] openEffects;
    CustomizeButton unlocked;
    public Gradient gradC;
    public Gradient gradR;
    public Gradient gradE;
    public Gradient gradL;
    Gradient currentGrad;
    LootBox box;
    public Text[] announcement;
    bool isOpening;
    bool started;
    bool revealFin;
    GameManager manager;
    // Start is called before the first frame update
    void Start()
    {
        manager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        box = GameObject.FindGameObjectWithTag("LootBox").GetComponent<LootBox>();
        openEffects = GetComponentsInChildren<ParticleSystem>();
        sprite = GetComponent<SpriteRenderer>();
        sprite.enabled = false;
        currentGrad = gradC;
        // Texts assigned in the Inspector are hidden first; the array is then replaced by
        // GameManager's announcement texts, which Open and EndFlash use from then on.
        foreach (Text text in announcement) text.enabled = false;
        announcement = manager.effectAnnouncement;
    }

    IEnumerator PlayOpen()
    {
        while (isOpening) 
        {
            // started ensures the effect has run at least one frame before a click counts; the
            // first release skips the flash and a later release skips to the reveal.
            if (Input.GetKeyUp(KeyCode.Mouse0) && started)
            {
                if (!revealFin)
                {
                    // Colour at the current progress; for example, 1.5 s into a 3 s system
                    // evaluates the gradient at 0.5.
                    sprite.color = currentGrad.Evaluate(openEffects[0].time / openEffects[0].main.duration);
                    EndFlash();
                    revealFin = true;
                }
                else Reveal();
            }
            if (openEffects[0].IsAlive() && !revealFin) 
            {
                sprite.color = currentGrad.Evaluate(openEffects[0].time / openEffects[0].main.duration);
                started = true;
            }
            else if (!revealFin) EndFlash();
            else if (unlocked.AnimEnded())
            {
                Reveal();
            }
            yield return null;
        }
        // Reached only after Reveal clears isOpening; it restores the listener that LootBox
        // removed when buying.
        box.EnableButton();
    }
    void EndFlash()
    {
        foreach (ParticleSystem p in openEffects)
        {
            p.Clear();
            p.Pause();
        }
        revealFin = true;
        sprite.enabled = false;
        unlocked.PlayOpening();
        foreach (Text text in announcement)
        {
            text.enabled = true;
            text.text = unlocked.Type() + " unlocked!";
        }
    }
    void Reveal()
    {
        isOpening = false;
        manager.isOpening = false;
        unlocked.StopOpening();
        box.LoadBox();
    }
    public void Open(CustomizeButton unlock)
    {
        unlock.SetPos();
        foreach (Text text in announcement) text.enabled = false;
        sprite.enabled = true;
        isOpening = true;
        // GameManager.isOpening blocks LootBox.BuyThing until Reveal clears it.
        manager.isOpening = true;
        started = false;
        revealFin = false;
        unlocked = unlock;
        foreach (ParticleSystem p in openEffects) { p.Clear(); p.time = 0; p.Play(); }
        // A rarity not listed here keeps the gradient from the previous opening.
        switch (unlock.rarity.rarity)
        {
            case "common":
                currentGrad = gradC;
                break;
            case "rare":
                currentGrad = gradR;
                break;
            case "epic":
                currentGrad = gradE;
                break;
            case "legendary":
                currentGrad = gradL;
                break;
        }
        StartCoroutine(PlayOpen());
    }
}
