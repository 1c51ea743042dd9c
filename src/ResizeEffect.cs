/*
 * Halves each descendant and limits it to inside a sprite mask. Particles and animators run on
 * unscaled time, so they keep playing when the time scale changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResizeEffect : MonoBehaviour
{
    private void Awake()
    {
        
        Transform[] children = GetComponentsInChildren<Transform>();
        ParticleSystemRenderer[] renderers = GetComponentsInChildren<ParticleSystemRenderer>();
        ParticleSystem[] particleChildren = GetComponentsInChildren<ParticleSystem>();
        Animator[] animationChild = GetComponentsInChildren<Animator>();
        if (children != null) foreach (Transform child in children)
            {
                // Nesting compounds, so a grandchild ends at a quarter of its previous world
                // scale.
                if (child != transform) child.localScale /= 2;
            }
        if (renderers != null) foreach (ParticleSystemRenderer renderer in renderers)
            {
                renderer.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
                renderer.sortingLayerName = "Foreground";
            }
        if (particleChildren != null) foreach (ParticleSystem particle in particleChildren)
            {
                var main = particle.main;
                main.useUnscaledTime = true;
            }
        // Animated objects are doubled back after halving, so their own local scale ends
        // unchanged; each of these objects must also have a SpriteRenderer.
        if (animationChild != null) foreach (Animator anim in animationChild)
            {
                anim.updateMode = AnimatorUpdateMode.UnscaledTime;
                anim.GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
                anim.transform.localScale *= 2;
            }          
    }
}
