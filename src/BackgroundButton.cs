/*
 * Shop button that picks the scene background. A click on an unlocked button hands its background
 * prefab and the button itself to the game manager, then turns the button green, and the manager
 * turns the previously chosen button back off. It keeps the base class's rarity colouring and
 * state flags but replaces the pointer handlers to restart its particles and drive its child
 * SpeedUp components. Its opening applies the background directly and reports as finished at once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BackgroundButton : CustomizeButton, IPointerEnterHandler, IPointerExitHandler
{
    SpeedUp[] children;
    public GameObject background;


    private GameManager manager;

    private void Awake()
    {
        manager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        rarity = GetComponent<Rarity>();
        sprite = GetComponent<Image>();
        button = GetComponent<Button>();
        ps = GetComponentsInChildren<ParticleSystem>();
        anims = GetComponentsInChildren<Animator>();

        children = GetComponentsInChildren<SpeedUp>();
    }
    // Start is called before the first frame update
    void Start()
    {
        button.onClick.AddListener(() => SetBackground());

        if (!effectIsActive)
        {
            ChooseColor();
            child.color = new Color(255, 255, 255, .7f);
        }
        else if (isOn) 
        {
            TurnOn();
        }
        else   
        {
            IsActivated();
        }
    }

    public override void ResetButton()
    {
        foreach(ParticleSystem p in ps)
        {

            // Fast-forwards 100 seconds, children included and without restarting, then freezes
            // the system in that advanced state.
            p.Simulate(100, true, false);
            p.Pause();
        }
    }


    /// <summary>
    /// Because this class lists IPointerEnterHandler again, the interface maps to this new method
    /// rather than the base one, so the base animator restart does not run on hover.
    /// </summary>
    public new void OnPointerEnter(PointerEventData eventData)
    {
        foreach (ParticleSystem p in ps)
        {
            p.Clear();
            p.time = 0f;
            p.Play();
        }

        foreach(SpeedUp ch in children)
        {
            ch.elapsed = 0f;
            ch.isHovered = true;
        }
    }

    public new void OnPointerExit(PointerEventData eventData)
    {

        foreach(SpeedUp ch in children)
        {
            ch.isHovered = false;
            ch.Pause();
        }
    }


    public void SetBackground()
    {
        // Acts only on the frame the left button is released, and only once the item is unlocked.
        if (Input.GetMouseButtonUp(0) && rarity.isActivated)
        {
            manager.SetBackground(background, this);
            TurnOn();

        }
    }

    public void TurnOff()
    {
        IsActivated();      
    }

    public override void PlayOpening()
    {
        manager.SetBackground(background, this);
        TurnOn();
    }

    public override void StopOpening()
    {
    }

    public override void SetPos()
    {
    }

    public override string Type()
    {
        return "Background";
    }

    public override bool AnimEnded()
    {
        return true;
    }
}
