using UnityEngine;

/// <summary>
/// Plays the animName state on the Animator.
/// </summary>
public class PlayAnimation : MonoBehaviour
{
    public Animator anim;
    public string animName;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    public void Play()
    {
        anim.Play(animName);
    }
}
