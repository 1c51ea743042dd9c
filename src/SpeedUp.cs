/*
 * Drives a particle system by hand on unscaled time.
 */
using UnityEngine;

public class SpeedUp : MonoBehaviour
{
    ParticleSystem ps;
    float countDown;
    public float elapsed;
    public bool isHovered;
    private void Awake()
    {
        elapsed = 1;
        countDown = 0.2f;
        ps = GetComponent<ParticleSystem>();
    }
    private void Update()
    {
        // While elapsed is below countDown, the system fast-forwards at 500 times real time; for
        // example, setting elapsed to 0 gives 0.2 s of real time, about 12 frames at 60 fps, each
        // adding over 8 s of particles. Awake starts elapsed at 1, so this branch runs only after
        // elapsed is lowered. Otherwise particles advance only while hovered.
        if (countDown > elapsed)
        {
            elapsed += Time.unscaledDeltaTime;
            ps.Simulate(Time.unscaledDeltaTime * 500f, true, false);
        }
        else if (isHovered) ps.Simulate(Time.unscaledDeltaTime, true, false);
    }
    public void Pause()
    {
        ps.Pause();
    }
    
}
