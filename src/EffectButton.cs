/*
 * Shop button for a particle effect: a click on an unlocked button asks the game manager to toggle
 * the effect and colours the button to match. At rest its particles and animators are frozen on an
 * early frame as a preview. For an opening it moves to the origin, enlarges itself and its
 * particles and lets them play unmasked. StopOpening restores scale, mask, position and the frozen
 * preview. SetPos must run before PlayOpening, since StopOpening returns to the position SetPos
 * stored.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class EffectButton : CustomizeButton
{
    private Vector3 initialPos;
    private Vector3 initialSize;

    /// <summary>
    /// Starting local scales of the particles, in ps order. StopOpening restores them by index, so
    /// ps must keep the same order.
    /// </summary>
    private List<Vector3> particleScales;

    private GameManager manager;

    private void Awake()
    {
        manager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        rarity = GetComponent<Rarity>();
        sprite = GetComponent<Image>();
        button = GetComponent<Button>();
        ps = GetComponentsInChildren<ParticleSystem>();
        anims = GetComponentsInChildren<Animator>();
        particleScales = new List<Vector3>();
        foreach(ParticleSystem particle in ps) {
            particleScales.Add(particle.gameObject.transform.localScale);
            }
        
         }
    void Start()
    {
        initialSize = transform.localScale;

        button.onClick.AddListener(() => SetEffect(rarity.id));
        if (!effectIsActive)
        {
            ChooseColor();
            child.color = new Color(255, 255, 255, .7f);
        }
        else if (isOn) {
            TurnOn();
        }
        else {
            IsActivated();
        }
        ResetButton();
    }

    public override void ResetButton() {
        // Skipped during an opening so that a pointer exit cannot freeze the showcase.
        if (!isOpening)
        {


            if (ps != null)
            {

                foreach (ParticleSystem p in ps)
                {
                    // Advances 0.15 seconds, then pauses, keeping a still frame as the preview.
                    p.Simulate(.15f);
                    p.Pause();
                }
            }

            if (anims != null)
            {

                foreach (Animator anim in anims)
                {
                    if (anim.isActiveAndEnabled)
                    {
                        anim.Play("Particle", -1, 0f);
                        anim.speed = 0;

                    }
                }
            }

            isPlaying = false;
        }
    }

    private void SetEffect(string effect)
    {
        if (Input.GetMouseButtonUp(0) && rarity.isActivated)
        {
            // The result is true only when the effect ends up in the manager's enabled list.
            effectIsActive = manager.SetEffect(effect);
            isOn = !isOn;

            if (isOn)
            {
                TurnOn();
            }
            else
            {
                IsActivated();
            }
        }
    }

    public override void SetPos() { 
        initialPos = transform.position;
    }

    public override void PlayOpening() {
        isOpening = true;
        GetComponent<RectTransform>().position = Vector2.zero;
        // Multiplies the current scale by 4; StopOpening puts back the initialSize taken in Start.
        transform.localScale *= 4f;
        
        foreach (ParticleSystem p in ps)
        {
            
            p.Clear();
            p.time = 0f;
            p.Play();
            p.gameObject.transform.localScale *= 2f;
            // Lets the enlarged particles render outside the sprite mask; StopOpening sets
            // VisibleInsideMask again.
            p.gameObject.GetComponent<ParticleSystemRenderer>().maskInteraction = SpriteMaskInteraction.None;

        }


        foreach (Animator anim in anims)
        {
            anim.speed = 1;
            anim.enabled = true;
            anim.Play("Particle", -1, 0f);
        }

        sprite.enabled = false;
        child.enabled = false;
    }

    public override void StopOpening() {
        sprite.enabled = true;
        child.enabled = true;
        transform.localScale = initialSize;
        GetComponentInChildren<SpriteMask>().enabled = true;
        int index = 0;
        foreach (ParticleSystem p in ps)
        {
        

            p.gameObject.transform.localScale = particleScales[index++];
            p.Simulate(.15f);
            p.Pause();
            p.gameObject.GetComponent<ParticleSystemRenderer>().maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
        }

        foreach (Animator anim in anims)
        {
            anim.enabled = true;
            
            anim.Play("Particle", -1, 0f);
            anim.speed = 0;
        }
        isOpening = false;
        GetComponent<RectTransform>().position = initialPos;
        
    }

    public override bool AnimEnded()
    {
        foreach (ParticleSystem p in ps){
            // Not finished while any particle is alive or any enabled animator is still in the
            // Particle state on layer 0.
            if (p.IsAlive())
                return false;
        }

        foreach(Animator anim in anims) {
            if(anim.GetCurrentAnimatorStateInfo(0).IsName("Particle") && anim.isActiveAndEnabled)
                return false;
        }
        return true;
    }

    public override string Type()
    {
        return "Effect";
    }
}
