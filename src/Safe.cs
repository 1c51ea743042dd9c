/*
 * Target the player touches to score. Contact during play, while its row doesn't hold the player,
 * plays the safe's particles, animations and sounds, adds a point and hands the player to its
 * RowManager. When the safe leaves every camera's view, it swaps places with a random dot in its
 * row, unless it is inside a NoTeleport trigger.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Safe : MonoBehaviour
{
    RowManager parent;
    ParticleSystem[] ps;
    Animator[] anims;
    AudioSource[] sounds;
    bool canSwitch;
    public GameManager manager;
    Image image;
    void Awake()
    {
        parent = GetComponentInParent<RowManager>();
        ps = GetComponentsInChildren<ParticleSystem>();
        anims = GetComponentsInChildren<Animator>();
        sounds = GetComponentsInChildren<AudioSource>();
        manager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        canSwitch = true;
        image = GetComponent<Image>();
    }

    private void OnBecameInvisible()
    {
        // canSwitch is cleared when the safe enters a NoTeleport trigger and set again when it
        // leaves.
        if (canSwitch) parent.SwitchSafe(this.gameObject);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        print("connected");
        // hasPlayer stops the same row from scoring twice while it keeps the player.
        if (collision.gameObject.CompareTag("Player") && !parent.hasPlayer && GameManager.gameState == "Play") 
        { 
            PlayEffects();
            manager.AddScore();
            parent.PlayerConnected(true);
        }
        if (collision.gameObject.CompareTag("NoTeleport")) canSwitch = false;
    }
    void PlayEffects()
    {
        foreach (ParticleSystem p in ps) { p.time = 0; p.Play(); }
        // Only animators and sounds on active, enabled objects are restarted from the beginning.
        foreach (Animator a in anims) if (a.isActiveAndEnabled) a.Play("Particle", -1, 0f);
        foreach (AudioSource s in sounds) if (s.isActiveAndEnabled) { s.time = 0; s.Play(); }
    }
    public void ClearEffects()
    {
        foreach (ParticleSystem p in ps) { p.Clear(); p.Stop(); }
        // Animators go back to their "New State" state, ending any effect that was playing.
        foreach (Animator a in anims) if (a.isActiveAndEnabled) a.Play("New State", -1, 0f);
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("NoTeleport")) canSwitch = true;
    }
    public void SetParticleSystems(List<string> names)
    {
        foreach (string s in names) print(s);
        if (name.Length == 0 || names == null) foreach (Transform trans in transform) trans.gameObject.SetActive(false);
        else 
        {

            // Children tagged SafeCollider are left untouched; every other child is active only if
            // its name is in the list.
            foreach (Transform trans in transform) 
            {
                if (!trans.CompareTag("SafeCollider")) 
                {
                    if (names.Contains(trans.name)) trans.gameObject.SetActive(true);
                    else trans.gameObject.SetActive(false);
                }           
            }
        }
    }
    public void Hide()
    {
        // Only the Image is toggled; colliders and children stay as they are.
        image.enabled = false;
    }
    public void UnHide()
    {
        image.enabled = true;
    }
}
