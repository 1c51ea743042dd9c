/*
 * Moves the player between safe zones. While not launched, the player is pinned to its current
 * safe in Play or Menu, and Launch fires it along its facing. A trigger with a new safe catches
 * and stops it, while a NotSafe or OOB trigger stops it and reports a death to the game manager.
 */
using UnityEngine;


public class CharacterManager : MonoBehaviour
{

    public float jumpSpeed;
    public bool isLaunched;
    public bool canLaunch;


    public GameObject safe;

    private Rigidbody2D rb;

    private GameManager manager;

    private Vector2 mousePos;

    private void Awake()
    {
        manager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        rb = GetComponent<Rigidbody2D>();
        canLaunch = true;
    }



    // Update is called once per frame
    private void Update()
    {
        if (safe != null && !isLaunched) {
            if (GameManager.gameState == "Play" || GameManager.gameState == "Menu")
            {
                transform.position = safe.transform.position;
            }
        }
    }

    public void Launch() {

        isLaunched = true;
        canLaunch = false;
        // transform.right follows the rotation set through SetAngle, so the player leaves at
        // jumpSpeed in the direction it faces.
        rb.velocity = transform.right * jumpSpeed;
        manager.PlayerLaunched();
    }

    public void SetAngle(float angle) {
        rb.rotation = angle;
    }



    private void FixedUpdate()
    {
        mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.gameObject.CompareTag("Safe"))


        {
            //Player is within the safe zone
            if(collision.gameObject != safe) { 
                // Reached only for a safe other than the current one, so passing back through the
                // current safe does not stop a launch.
                safe = collision.gameObject;
                isLaunched = false;
                rb.velocity = Vector2.zero;
            }

        }

        if(collision.gameObject.CompareTag("NotSafe") || collision.gameObject.CompareTag("OOB")) {

            Reset();
        }
    }

    void Reset() {
        rb.velocity = Vector2.zero;
        isLaunched = false;
        manager.PlayerDied();
    }
}
