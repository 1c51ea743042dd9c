/*
 * Moves any collider other than the player that enters this trigger to the teleport object's
 * position.
 */
using UnityEngine;

public class Telporter : MonoBehaviour
{
    public GameObject teleport;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        print("hello");
        if (!(collision.gameObject.CompareTag("Player"))) collision.transform.position = teleport.transform.position;
    }
}
