/*
 * Registers with the GameManager's ConnectTransitionManager; when Speed runs, it advances its
 * particle system faster during a row transition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpeedWhenTransition : MonoBehaviour
{
    ParticleSystem ps;
    GameManager manager;
    // Start is called before the first frame update
    void Start()
    {
        manager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        ps = GetComponent<ParticleSystem>();
        manager.GetComponent<ConnectTransitionManager>().AddSpeedObject(this);
    }

    public IEnumerator Speed()
    {
        float duration = manager.smoothTime;
        while (duration > 0)
        {
            // The rate scales with the time left, so it starts fast and slows down: with
            // smoothTime 0.5, the first step runs at 1.5 times real time and falls toward 0.
            ps.Simulate(Time.unscaledDeltaTime * 3 * duration, true, false);
            duration -= Time.fixedDeltaTime;
            yield return new WaitForFixedUpdate();
        }
        // One normal-speed step once the transition ends.
        ps.Simulate(Time.unscaledDeltaTime, true, false);
    }
}
