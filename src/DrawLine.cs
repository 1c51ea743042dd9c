/*
 * Turns a mouse drag into an aim and a launch. While the left button is held in Play, it draws a
 * line from the press point to the cursor and turns the player away from the drag. On release it
 * launches the player. Outside Play, or while over a button, the line is hidden and collapsed.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrawLine : MonoBehaviour
{
    public float radius;

    private LineRenderer lr;

    private CharacterManager player;

    private Image sr;

    private Vector2 mousePos;


    private bool mouseDown;

    private Vector3 mouseHoldPos;

    public bool hoveringOverButton;

    public bool lineIsDrawn;
    private GameManager manager;

    public GameObject colorTab;

    private void Awake()
    {
        manager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        player =  GetComponentInParent<CharacterManager>();
        lr = GetComponent<LineRenderer>();
        sr = GetComponent<Image>();
    }

    void Start()
    {

    }

    private void Update()
    {

        // Left as two zero points when nothing is drawn, so SetPositions collapses the line.
        Vector3[] points = new Vector3[2];

        if (GameManager.gameState == "Play" && !hoveringOverButton)
        {
            mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);


            if (Input.GetKey(KeyCode.Mouse0) && player.canLaunch)
            {
                {
                    // Captures the press point only on the first held frame.
                    if (!mouseDown)
                    {
                        mouseHoldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    }

                    Vector2 direction = (Vector2)mouseHoldPos - mousePos;
                    // Dragging left gives a direction of (1,0), and Atan2(1,0) is 90 degrees, so
                    // the angle is 0 and the player faces +x. Dragging down gives (0,1) and an
                    // angle of 90.
                    player.SetAngle(-Mathf.Atan2(direction.x, direction.y) * Mathf.Rad2Deg + 90);

                    mouseDown = true;

                    points[0] = new Vector3(mouseHoldPos.x, mouseHoldPos.y, 1);
                    points[1] = new Vector3(mousePos.x, mousePos.y, 1);

                    

                    lr.SetPositions(points);


                    sr.enabled = true;

                    lineIsDrawn = true;
                }
            }
            else if (Input.GetKeyUp(KeyCode.Mouse0) && mouseDown)
            {
                {
                    // Reached on the release frame because GetKey is already false then; mouseDown
                    // ensures the press began while aiming.
                    mouseDown = false;
               
                    player.Launch();
                }
            }
            else
            {
                mouseDown = false;
                lineIsDrawn = false;
                sr.enabled = false;
                lr.SetPositions(points);
            }
        }
        else
        {
            sr.enabled = false;
            mouseDown = false;
            lineIsDrawn = false;
            lr.SetPositions(points);
        }

    }
}
