/*
 * Sets hovering flags on the player's DrawLine and on GameManager while the pointer is over this
 * button.
 */
using UnityEngine;

public class InGameButton : MonoBehaviour
{
    DrawLine player;
    GameManager manager;
    // Start is called before the first frame update
    void Start()
    {
        manager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<DrawLine>();
    }

    public void Hovering()
    {
        // Hover is registered only when no line is drawn, while NotHovering always clears both
        // flags.
        if (!player.lineIsDrawn)
        {
            player.hoveringOverButton = true;
            manager.isHovering = true;
        }
    }
    public void NotHovering()
    {
        player.hoveringOverButton = false;
        manager.isHovering = false;
    }
}
