/*
 * Keeps lists of wrap and speed transition objects and starts each one's coroutine on demand,
 * skipping any that is inactive or disabled. The coroutines are started on this manager, so they
 * run under its lifetime rather than the target's.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConnectTransitionManager : MonoBehaviour
{
    public List<WrapWhenTransition> wrapWhenTransition;
    public List<SpeedWhenTransition> speedWhenTransition;


    public void AddWrapObject(WrapWhenTransition wrapToAdd) {
        
        wrapWhenTransition.Add(wrapToAdd);

         
    }

    public void PlayWrapWhenTransition() {
        foreach(WrapWhenTransition wrapToPlay in wrapWhenTransition) {
            if(wrapToPlay.isActiveAndEnabled)
                StartCoroutine(wrapToPlay.Wrap());

        }
    }

    public void AddSpeedObject(SpeedWhenTransition speedToAdd)
    {

        speedWhenTransition.Add(speedToAdd);


    }

    public void PlaySpeedWhenTransition()
    {
        foreach (SpeedWhenTransition speedToPlay in speedWhenTransition)
        {
            if (speedToPlay.isActiveAndEnabled)
                StartCoroutine(speedToPlay.Speed());

        }
    }
}
