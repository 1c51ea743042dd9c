/*
 * On wake, shrinks every descendant by scaleFactor and limits its sprites and particles to inside
 * a sprite mask. It also puts particles on the Foreground sorting layer and runs them on scaled
 * time.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResizeBackground : MonoBehaviour
{
    public float scaleFactor;
    private void Awake()
    {
        // The Inspector value is overwritten, so the factor is always 3.
        scaleFactor = 3;
        Transform[] children = GetComponentsInChildren<Transform>();
        ParticleSystemRenderer[] renderers = GetComponentsInChildren<ParticleSystemRenderer>();
        ParticleSystem[] particleChildren = GetComponentsInChildren<ParticleSystem>();
        SpriteRenderer[] spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
        // Each descendant's local scale is divided, and nesting compounds: a grandchild ends at
        // 1/9 of its previous world scale. The root keeps its own scale.
        if (children != null) foreach (Transform child in children) if (child != transform) child.localScale /= scaleFactor;
        if (renderers != null) foreach (ParticleSystemRenderer renderer in renderers)
            {
                renderer.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
                renderer.sortingLayerName = "Foreground";
            }
        if (particleChildren != null) foreach (ParticleSystem particle in particleChildren)
            {
                var main = particle.main;
                main.useUnscaledTime = false;
            }
        if (spriteRenderers != null) foreach (SpriteRenderer sprite in spriteRenderers) sprite.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
        
    }
}
