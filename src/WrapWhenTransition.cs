using System.Collections;
using UnityEngine;

/// <summary>
/// Scrolls a looping background down by the gap between the two row slots during a row swap; once
/// below -height it moves up by twice height.
/// </summary>
public class WrapWhenTransition : MonoBehaviour
{
    public float height;
    GameManager manager;

    void Start()
    {
        manager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        manager.GetComponent<ConnectTransitionManager>().AddWrapObject(this);
    }

    public IEnumerator Wrap()
    {
        float duration = manager.smoothTime;
        while (duration > 0)
        {
            // Each step moves its share of the gap, so the whole swap moves it exactly once.
            transform.position += (RowManager.bottomRowPos - RowManager.topRowPos) * (Mathf.Min(Time.fixedDeltaTime, duration) / manager.smoothTime);
            if (transform.position.y < -height) transform.position += Vector3.up * height * 2;
            duration -= Time.fixedDeltaTime;
            yield return new WaitForFixedUpdate();
        }
    }
}
