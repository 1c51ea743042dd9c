/*
 * Base for the shop buttons, holding the rarity, image, particle and animator references that
 * subclasses fill in. It colours the button by rarity, and on hover it restarts particles and
 * animators unless an opening is playing. The reset on pointer exit and the opening steps are left
 * to subclasses.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public abstract class CustomizeButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    protected Button button;
    protected Image sprite;

    public bool effectIsActive;
    public bool isOn;

    protected bool isPlaying;
    public Rarity rarity;
  
   

    public ParticleSystem[] ps;

    protected Animator[] anims;

    public SpriteRenderer child;

    protected bool isOpening;
    public abstract void PlayOpening();

    public abstract void StopOpening();

    public abstract void SetPos();

    public abstract string Type();

    public abstract bool AnimEnded();

    public abstract void ResetButton();


    public void ChooseColor()
    {
        // Rarity strings other than these four leave the colour as it was.
        if (rarity.rarity == "legendary")
            sprite.color = new Color32(255, 128, 0, 255);
        else if (rarity.rarity == "epic")
            sprite.color = new Color32(153, 0, 255, 255);
        else if (rarity.rarity == "rare")
            sprite.color = new Color32(0, 0, 255, 255);
        else if (rarity.rarity == "common")
            sprite.color = new Color32(255, 255, 25, 255);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!isOpening) {
            foreach (ParticleSystem p in ps)
            {
                print("hovered");
                p.Clear();
                p.time = 0f;
                p.Play();
            }


            foreach (Animator x in anims)
            {
                x.speed = 1;
                x.enabled = true;
                x.Play("Particle", -1, 0f);
            }
        }

    }


    public void OnPointerExit(PointerEventData eventData)
    {
        ResetButton();
    }

    

    /// <summary>
    /// Green marks the chosen item; IsActivated undoes it by restoring the rarity colour.
    /// </summary>
    public void TurnOn()
    {
        sprite.color = Color.green;
    }

    public void IsActivated()
    {
        ChooseColor();
        // Fully transparent, which hides the overlay that the subclasses' Start shows at 0.7 alpha
        // while the effect is not yet active.
        child.color = new Color(0, 0, 0, 0);
        effectIsActive = true;
    }
}
