using UnityEngine;

/// <summary>
/// Plays the animation state with hash 1 on the Animator; animName is not used.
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
        anim.Play(1);
    }
}
