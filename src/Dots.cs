/*
 * A moving obstacle or safe that registers itself in GameManager.dots and slides left every frame.
 * Collisions between it and the player can be switched off and on.
 */
using UnityEngine;

public class Dots : MonoBehaviour
{

    
    Rigidbody2D rb;
    public float moveSpeed;

    Collider2D col;

    Collider2D player;

    Vector3 startPos;

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();

        if(CompareTag ("Safe")) {
            col = GetComponentInChildren<Collider2D>();
        }
        else col = GetComponent<Collider2D>();

        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Collider2D>();
        GameManager.dots.Add(this);


        
    }
    // Start is called before the first frame update
    void Start()
    {
        startPos = transform.position;
    }

    private void LateUpdate()
    {
        // Applied per frame and not scaled by time: a moveSpeed of 3 moves the object 0.2 units
        // each frame.
        transform.position -= Vector3.right * moveSpeed / 15f;
    }

    public void SetStartPos() {
        startPos = transform.position;
    }

    public void Disable() {
        
        Physics2D.IgnoreCollision(col, player);
        
    }
    public void Enable()
    {


        Physics2D.IgnoreCollision(col, player, false);

        
    }

    public void ResetPos() {
        // Only x returns to the stored start; y stays where it is, and speed drops to zero.
        transform.position = new Vector2(startPos.x, transform.position.y);
        moveSpeed = 0;
    }
}
