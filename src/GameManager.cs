/*
 * Central game state that survives scene loads and keeps a single instance. It holds the static
 * state name, the scores and their display, the jump countdown, and the unlocked and enabled
 * effects. State changes run the Transition coroutine, which drives every GameSection and then
 * freezes time outside Play. The player reports launches and deaths here, and loot boxes unlock a
 * random item by weighted rarity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static string gameState;
    /// <summary>
    /// Static lists that persist across scenes; Dots add themselves in Awake, and the lists are
    /// read for resets, dot control and loot boxes.
    /// </summary>
    public static List<Dots> dots = new List<Dots>();

    public static List<RowManager> rows = new List<RowManager>();

    public static List<Rarity> unlockables = new List<Rarity>();

    private GameObject stateHolder;


    //effect unlocked
    public List<string> names;

    /// <summary>
    /// Ids unlocked through OpenBox. SetEffect only toggles ids found here, and the ids toggled on
    /// are kept in names and passed to every safe when a game starts.
    /// </summary>
    public List<string> activatedNames;

    public bool transition;

    public bool isHovering;


    private int score;
    private int highScore;
    private int totalScore;

    public float smoothTime;


    private float timeToJump;
    private float countdown;

    public Image deathIndicator;


    private bool playerIsLaunched;


    public BackgroundManager backgroundManager;

    private BackgroundButton lastButton;
    public GameObject background;


    private GameObject[] safes;

    private GameObject tutorial;

    private GameObject player;


    private GameObject shop;
    private GameObject Menu;

    public GameObject whoosh;

    public Text displayScore;
    public Text displayTotalScore;

    public Text displayHighScore;

    public Text timer;

    public Text[] effectAnnouncement;

    public bool isOpening;

    public LootBox loot;

    public OpenEffect open;

    private bool waitForTransitionEnd;

    private void Awake()
    {
        DontDestroyOnLoad(this);
        // A copy that finds another instance already present destroys itself, leaving the first in
        // charge.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }

        safes = GameObject.FindGameObjectsWithTag("Safe");

        names = new List<string>();

        activatedNames = new List<string>();

        totalScore = 4000;

        displayScore.text = score.ToString();
        displayHighScore.text = highScore.ToString();
        displayTotalScore.text = totalScore.ToString();

        smoothTime = 1f;
        timeToJump = 5f;
        timer.text = timeToJump.ToString();

        gameState = "Menu";


        backgroundManager = GameObject.FindGameObjectWithTag("Background").GetComponent<BackgroundManager>();
        open = GameObject.FindGameObjectWithTag("Open").GetComponent<OpenEffect>();
        loot = GameObject.FindGameObjectWithTag("LootBox").GetComponent<LootBox>();
         player = GameObject.FindGameObjectWithTag("Player");
        shop = GameObject.FindGameObjectWithTag("Shop");
        Menu = GameObject.FindGameObjectWithTag("Menu");
        tutorial = GameObject.FindGameObjectWithTag("Tutorial");
        deathIndicator = GameObject.FindGameObjectWithTag("DeathIndicator").GetComponent<Image>();
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Input.multiTouchEnabled = false;

    }

  
    private void Update()
    {
        // A click in the menu starts a game unless isHovering is set or a transition is running.
        if (Input.GetKeyDown(KeyCode.Mouse0) && !isHovering && gameState == "Menu" && !transition) {
            StartGame();
        }

        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)) {
            // On Android, Escape passes the current activity and the total score to a static Java
            // method on a plugin class.
            AndroidJavaClass  unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaClass pluginClass = new AndroidJavaClass("com.example.TestTransfer.MainActivity");
            pluginClass.CallStatic("Call", currentActivity, totalScore);
        }
    }

    public IEnumerator Countdown()
    {
        playerIsLaunched = false;
        while (countdown > 0)
        {

            // PlayerLaunched sets this flag, which ends the countdown without a death.
            if(playerIsLaunched){
                yield break;
            }

            countdown -= Time.deltaTime;
            // The indicator fades in as time runs out: with timeToJump at 5 and 2 seconds left,
            // alpha is (5-2)/5 = 0.6.
            deathIndicator.color = new Color(deathIndicator.color.r, deathIndicator.color.g, deathIndicator.color.b, (timeToJump - countdown) / timeToJump);
            timer.text = System.Math.Round(countdown, 2).ToString("0.00");
            yield return null;
        }
        countdown = 0f;
        timer.text = System.Math.Round(countdown, 2).ToString("0.00");
        PlayerDied();

    }


    public void PlayerLaunched()
    {

        // Refills the countdown and sets the flag that stops a running Countdown coroutine.
        countdown = timeToJump;
        timer.text = System.Math.Round(countdown, 2).ToString("0.00");
        playerIsLaunched = true;

    }

    public void SubtractPoints(int points) {
        // A cost is taken only when it is strictly below the total, so the total never reaches
        // zero; otherwise nothing changes.
        if (points < totalScore) {
            totalScore -= points;
            UpdateScore();

            loot.UpdateBox();

        }
    }

    public bool HasEnoughPoints(int points) {
        if (totalScore > points) {
            return true;
        }
        return false;
    }

    public void AddScore()
    {
        score++;
        totalScore++;

        whoosh.GetComponent<Animator>().Play("Woosh", -1, 0f);

        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaClass pluginClass = new AndroidJavaClass("com.example.TestTransfer.MainActivity");
            pluginClass.CallStatic("AddPoints", totalScore);
        }

        countdown = timeToJump;

        if (score > highScore)
        {
            highScore = score;
        }

        UpdateScore();
    }

    public void UpdateScore()
    {


        displayHighScore.text = highScore.ToString();
        displayScore.text = score.ToString();
        displayTotalScore.text = totalScore.ToString();

    }


    public void ChooseState(string state) {
        // Ignored while a transition runs. This makes the ChooseState call inside StartGame return
        // at once, because StartCoroutine runs Transition up to its first yield, which sets
        // transition.
        if (transition) {
            return;
        }
        foreach (Text ef in effectAnnouncement)
        {
            ef.enabled = false;
        }
        if (state == "Play")
        {           
            StartCoroutine(Transition(0.1f, state));
            StartGame();
        }
        else    
        {
            // Checked before Transition changes gameState, so this runs when leaving the shop.
            if (gameState == "Shop") {
                shop.GetComponentInChildren<TabManager>().TurnOn();

            }


            
            StartCoroutine(Transition(0.3f, state));

        }
    }

    public void StartGame() {
      
        ChooseState("Play");
        countdown = timeToJump;

        // Rows holding the player stop and turn off collisions between their dots and the player;
        // the other rows only stop.
        foreach (RowManager row in rows) {
            if(row.hasPlayer)
                row.StopAndDisableDots();
            else
                row.StopDots();
        }
        foreach (GameObject safe in safes)
        {
            safe.GetComponent<Safe>().SetParticleSystems(names);
        }

        score = 0;
        UpdateScore();
        tutorial.SetActive(false);
    }

    public void ToggleState()
    {
        if (transition)
            return;

        if (gameState == "Pause")
        {
            StartCoroutine(Transition(0.3f, "Play"));
        }
        else
        {
            StartCoroutine(Transition(0.3f, "Pause"));
        }
    }

    public bool SetEffect(string effectName)
    {
        foreach (string name in activatedNames)
        {
            print(name + " " + effectName);
        }
        // Only unlocked ids can be toggled: the first call adds the id and returns true, and the
        // next removes it and returns false. Locked ids return false and change nothing.
        if (activatedNames != null && activatedNames.Contains(effectName))
        {
            if (names.Contains(effectName))
            {
                names.Remove(effectName);
                return false;
            }
            else
            {
                names.Add(effectName);
                return true;
            }
        }
        return false;
    }

    public void SetBackground(GameObject bg, BackgroundButton lb) {
        // Picking the current background does nothing; otherwise the previous button is turned off
        // before the new one is stored.
        if (bg == background)
            return;
        if(lastButton != null) { 
            
            lastButton.TurnOff();
        }
        lastButton = lb;

        background = bg;

        backgroundManager.SetBackground(background);
    }

    public void PlayerDied()
    {
        playerIsLaunched = false;
        // Clears the player's launch flags and the countdown so a new launch and timer can begin.
        player.GetComponent<CharacterManager>().canLaunch = true;
        player.GetComponent<CharacterManager>().isLaunched = false;
        countdown = 0f;

        foreach (RowManager row in rows)
        {
            row.StopDots();

        }
        ChooseState("DeathScreen");
    }

    public void OpenBox()
    {
        string rarityToOpen = "";

        bool found = false;


        //Check if is any other unlockable that hasnt been unlocked
        foreach (Rarity r in unlockables)
        {
            if (!r.isActivated) { 
                found = true;
                break;
            }
        }

        // Returning when everything is unlocked keeps the rarity loop below from repeating
        // forever.
        if (!found) {
            return;
        }

        found = false;

        while (!found)
        {
            // The roll uses weights out of 32: 0-15 common (50%), 16-23 rare (25%), 24-29 epic
            // (18.75%) and 30-31 legendary (6.25%). A roll is repeated when no locked item of that
            // rarity remains.
            int rand = Random.Range(0, 32);

            if (rand < 16)
            {
                rarityToOpen = "common";
            }
            else if (rand < 24)
            {
                rarityToOpen = "rare";
            }
            else if (rand < 30)
            {
                rarityToOpen = "epic";
            }
            else
                rarityToOpen = "legendary";

            foreach (Rarity r in unlockables)
            {
                if (!r.isActivated && r.rarity == rarityToOpen)
                {
                    found = true;
                    break;
                }
            }
        }


        int index;
        do
        {
            // Picks at random until it hits a locked item of the chosen rarity; the loop above
            // guarantees that one exists.
            index = Random.Range(0, unlockables.Count);
        }
        while (unlockables[index].rarity != rarityToOpen || unlockables[index].isActivated);

        print(rarityToOpen);


        // Marks the item unlocked, gives its button the rarity look, records its id for SetEffect
        // and hands the button to the opening effect.
        unlockables[index].isActivated = true;
        unlockables[index].gameObject.GetComponent<CustomizeButton>().IsActivated();
        activatedNames.Add(unlockables[index].id);


        open.Open(unlockables[index].gameObject.GetComponent<CustomizeButton>());


    }

    public IEnumerator Transition(float duration, string stateName)
    {
        // Time is restored first because the loop waits on fixed updates, which do not run while
        // timeScale is 0.
        Time.timeScale = 1f;

        // gameState and transition are set before the first yield, so callers see the new state
        // and the lock as soon as StartCoroutine returns.
        gameState = stateName;
        transition = true;

        if (gameState != "Menu")
        {
            tutorial.gameObject.SetActive(false);
        }
        else
        {
            foreach(RowManager rm in rows) {
                rm.ResetDotPos();
            }
            // Alpha 0 hides the death indicator on the return to the menu.
            deathIndicator.color = new Color(255, 255, 255, 0);
        }

        foreach (GameSection gameSection in GameSection.sections)
        {
            gameSection.PreChangeSetUp();
        }

        // Each fixed step subtracts fixedDeltaTime and passes the remaining time to every section;
        // 0.3 seconds at a 0.02 step takes 15 steps.
        while (duration > 0)
        {
            duration -= Time.fixedDeltaTime;

            foreach (GameSection gameSection in GameSection.sections)
            {
                gameSection.ChangeStates(duration);
            }

            yield return new WaitForFixedUpdate();
        }

        foreach (GameSection gameSection in GameSection.sections)
        {
            gameSection.SetFinalPos();
        }
        transition = false;
        // Every state except Play ends frozen with timeScale 0.
        if (gameState != "Play")
        {
            Time.timeScale = 0f; 
        }
    }
}
