/*
 * Controls one of two rows of dots, each linked to the other through otherManager, with a Safe
 * among its children. When the player connects with a row's safe, PlayerConnected stops that row,
 * tells the other row it lost the player, and both rows run SwapRows. The player's row slides to
 * the bottom slot. The other row drops off screen, reappears above, moves its safe to a random dot
 * and slides into the top slot, then gives its dots a new speed and starts GameManager's
 * countdown. The two slot positions are static, taken from the rows tagged as the initial top and
 * bottom rows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class RowManager : MonoBehaviour
{
    public bool hasPlayer;
    bool playerIsLanded;
    /// <summary>
    /// Shared by both rows and set in Start, so a swap needs both rows to have started first.
    /// </summary>
    public static Vector3 topRowPos;
    public static Vector3 bottomRowPos;
    Dots[] dots;
    Safe safe;
    public RowManager otherManager;
    Vector2 velocity;
    float randomSpeed;
    GameManager manager;
    CharacterManager player;
    private void Awake()
    {
        manager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterManager>();
        GameManager.rows.Add(this);
        dots = GetComponentsInChildren<Dots>();
        // A starting value only; SetSpeed replaces it before any dot moves.
        randomSpeed = Random.Range(1, 5);
        foreach (Dots d in dots) d.moveSpeed = 0;
        safe = GetComponentInChildren<Safe>();
    }
    void Start()
    {
        if (CompareTag("InitialTopRow")) topRowPos = transform.position;
        else if (CompareTag("InitialBottomRow")) 
        { 
            bottomRowPos = transform.position;
            // The initial bottom row starts with its safe hidden.
            safe.Hide();
        }
    }
    IEnumerator SwapRows()
    {
        // Both branches take one step per fixed update for manager.smoothTime; for example, 0.5 s
        // with a 0.02 s step is 25 steps.
        float duration = manager.smoothTime;
        player.isLaunched = false;
        if (hasPlayer) 
        {
            safe.Hide();
            while (duration > 0) 
            {
                TransitionToBottom(duration);
                duration -= Time.fixedDeltaTime;
                yield return new WaitForFixedUpdate();
            }
        }
        else
        {
            while (duration > 0)
            {
                duration -= Time.fixedDeltaTime;
                TransitionToTop(duration);
                yield return new WaitForFixedUpdate();
            }
            SetSpeed();
            StartCoroutine(manager.Countdown());
        }
        // Launching is allowed again only after this row's movement finishes.
        player.canLaunch = true;
    }
    void TransitionToBottom(float duration)
    {
        // The smoothing time is a fixed 0.2 s; duration only sets how many steps run.
        transform.position = Vector2.SmoothDamp(transform.position, bottomRowPos, ref velocity, 0.2f);
    }
    void TransitionToTop(float duration)
    {
        // Three phases by time left. For the first 0.1 s the row heads one unit below the bottom
        // slot. For the next 0.1 s it is placed at (0, 13.5), with its safe moved and shown. It
        // then eases into the top slot. The middle phase runs on each fixed step in its window, so
        // the safe can be swapped several times.
        if (duration > manager.smoothTime - 0.1f) transform.position = Vector2.SmoothDamp(transform.position, bottomRowPos + Vector3.down, ref velocity, 0.1f);
        else if (duration > manager.smoothTime - 0.2f)
        {
            transform.position = new Vector2(0, 13.5f);
            SwitchSafe(safe.gameObject);
            safe.UnHide();
        }
        else if (duration > 0) transform.position = Vector2.SmoothDamp(transform.position, topRowPos, ref velocity, 0.2f);
        
    }
    public void ClearEffects()
    {
        safe.ClearEffects();
    }
    public void SwitchSafe(GameObject safe)
    {
        Vector2 topPos = safe.transform.position;
        // Integer Random.Range excludes its upper bound, so with 5 dots the index is 0 to 3.
        int randomInt = Random.Range(0, dots.Length - 1);
        safe.transform.position = dots[randomInt].transform.position;
        // Swaps positions: the safe takes the dot's place and the dot takes the safe's place.
        dots[randomInt].transform.position = topPos;
    }
    public void PlayerConnected(bool connected)
    {
        print("connected");
        if (connected)
        {
            // All dots stop, and every dot except the safe is also disabled.
            StopAndDisableDots();
            otherManager.ClearEffects();
            // Passing false makes no call back, so the pair doesn't recurse; each row then starts
            // SwapRows from its own call.
            otherManager.PlayerConnected(false);
            hasPlayer = true;
            manager.GetComponent<ConnectTransitionManager>().PlayWrapWhenTransition();
            manager.GetComponent<ConnectTransitionManager>().PlaySpeedWhenTransition();
        }
        else if (!connected) hasPlayer = false;
        // Swaps happen only during play; in other states only hasPlayer changes.
        if (GameManager.gameState == "Play") StartCoroutine(SwapRows());
    }
    void SetSpeed()
    {
        // One speed from 0 to 2, shared by every dot in the row.
        randomSpeed = Random.value * 2;
        foreach(Dots d in dots) 
        {
            d.Enable();
            d.moveSpeed = randomSpeed;
        }
    }
    public void StopAndDisableDots()
    {
        foreach (Dots dot in dots)
        {
            if (dot.GetComponent<Safe>() == null) dot.Disable();
            dot.moveSpeed = 0;
        }
    }
    public void StopDots()
    {
        foreach (Dots dot in dots) 
        {
            dot.moveSpeed = 0;
        }
    }
    public void ResetDotPos()
    {
        foreach (Dots dot in dots)
        {
            dot.ResetPos();
        }
    }
    
}
