/*
 * Runs one round of the jump scene. It spawns the saved character, tracks height score and round
 * coins, and raises the stage. JumpPlayerControl calls RespawnQuestion on the first fall and
 * MultiplyCoinsQuestion on the second. While either panel is open, Update ticks that panel's
 * CircleCounter each frame, and the counter calls EndGame when it empties. UI buttons choose a
 * respawn by ad or by coins, or keep or double the coins. EndGame writes score and round coins
 * through SaveData and loads the End scene, where ScoreManager reads them.
 */
using UnityEngine;
using UnityEngine.UI;

public class JGameManager : MonoBehaviour
{
    public static JGameManager Instance;

    
    public Text scoreText;
    public Text coinsText;
    public Text chooseCoinsText;
    public Text chooseDoubleCoinsText;

    private JumpPlayerControl playerScript;

    public GameObject questionPanel;
    public GameObject multiplyCoinsPanel;
    public GameObject notEnoughCoins;


    private int coinsForRespawn = 50;
    private int coins;
    public int orderIndex;
    public int scores;
    private int diesCounter;
    private int doubleCoins;

    public int achievCount;

    public bool endGame;

    public float timeForAnswer = 1;

    private bool startRespCircle;
    private bool startMoneyCircle;

    public Image circleImage;
    public float currentAmount;

    private Shop shop;

    private int charIndex;
    public Transform charSpawnPoint;

    public GameObject playerPrefab;
    public GameObject playerGO;
    public GameObject[] characers;

    public GameObject achievemtPanel;
    private Animator achievAnim;
    public GameObject pausePanel;

    public CircleCounter respCounter;
    public CircleCounter howMoneyCounter;

    public GameObject tutorialPanel;

    void Awake()
    {
        // Time.timeScale survives scene loads, so a Restart from the frozen pause panel would
        // otherwise start the new round at 0.
        Time.timeScale = 1f;
        Instance = this;

        endGame = false;
        questionPanel.SetActive(false);
        multiplyCoinsPanel.SetActive(false);
        notEnoughCoins.SetActive(false);


        shop = Shop.Instanse;
        // This is the index MenuManager.Play saved from the shop. It reads 0 when nothing is saved
        // and has to be a valid index into characers.
        charIndex = PlayerPrefs.GetInt("CurrentCharacter");

        // Instance is set above before this call because the spawned player's Awake, which runs
        // inside Instantiate, reads JGameManager.Instance.
        playerGO = Instantiate(characers[charIndex], charSpawnPoint.position, Quaternion.identity);
    }


    void Start()
    {
        // ShowTutorial stays 0 until CLoseTutorial stores 1. On that first run the round starts
        // frozen with the tutorial panel open, and the theme waits for CLoseTutorial.
        if(SaveData.ShowTutorial == 0)
        {
            Time.timeScale = 0f;
            SoundManager.Instanse.mainTheme.Pause();
            ShowTutorial();
        }
        else
            SoundManager.Instanse.mainTheme.Play();
        playerScript = playerGO.GetComponent<JumpPlayerControl>();
        achievAnim = achievemtPanel.GetComponent<Animator>();
    }

    void Update()
    {
      
        // Each tick is a fixed step per frame, so the countdown runs only while a question flag is
        // set.
        if(startRespCircle)
        {
           respCounter.TimeToAnswer();
        }

        if(startMoneyCircle)
        {
           howMoneyCounter.TimeToAnswer();
        }
     

        // R reloads the scene. H deletes every PlayerPrefs key, including coins, best score, stage
        // and the tutorial flag.
        if (Input.GetKeyDown(KeyCode.R))
        {
            Restart();
        }

        if (Input.GetKeyDown(KeyCode.H))
        {
            PlayerPrefs.DeleteAll();
            Debug.Log("DELETE ALL PALYER PREFS");
        }
    }


    public void ShowTutorial()
    {
        tutorialPanel.SetActive(true);
    }

    /// <summary>
    /// Storing 1 keeps the tutorial from showing in later rounds. UnPause restores the time scale
    /// frozen in Start and hides the pause panel; the theme held back in Start then plays.
    /// </summary>
    public void CLoseTutorial()
    {
        tutorialPanel.SetActive(false);
        SaveData.ShowTutorial = 1;

        UnPause();
        SoundManager.Instanse.mainTheme.Play();
    }

    /// <summary>
    /// PaltformManager calls this at its platform-count thresholds. The higher orderIndex picks the
    /// next backdrop sprite and lets platforms with a higher indexAppear spawn. The achievement
    /// fires only when the round passes the stored best stage: stored 2 and orderIndex now 3 saves
    /// 3 and plays the animation.
    /// </summary>
    public void NewStage()
    {
        orderIndex++;
        BGManagerJump.Instance.backReadyToChange = true;

        if (orderIndex > SaveData.Achievement)
        {
            SaveData.Achievement = orderIndex;

            achievAnim.SetTrigger("Push");
            SoundManager.Instanse.achievement.Play();
            Debug.Log("NEW ACHIEVEMENT");
        }
     
    }

    /// <summary>
    /// The label shows the float's text, while scores keeps it truncated. PaltformManager passes a
    /// whole number of platform gaps, so the two agree.
    /// </summary>
    public void GetScore(float height)
    {
        scoreText.text = height.ToString();
        scores = (int)height;
    }

    public void GetCoin()
    {
        coins++;
        coinsText.text = coins.ToString();
        SoundManager.Instanse.collectCoin.Play();
    }

    public void Restart()
    {
        Application.LoadLevel(Application.loadedLevel);
    }
    public void Pause()
    {
        Time.timeScale = 0f;
        SoundManager.Instanse.mainTheme.Pause();
        pausePanel.SetActive(true);
    }
    public void UnPause()
    {
        Time.timeScale = 1f;
        SoundManager.Instanse.mainTheme.UnPause();
        pausePanel.SetActive(false);
    }

    public void RespawnQuestion()
    {
        questionPanel.SetActive(true);    

        startRespCircle = true;
    }


    /// <summary>
    /// Shows the round's coins beside their double. doubleCoins only feeds the label, because
    /// GetMultiplyCoins doubles coins itself.
    /// </summary>
    public void MultiplyCoinsQuestion()
    {
        multiplyCoinsPanel.SetActive(true);

        startMoneyCircle = true;

        chooseCoinsText.text = coins.ToString();
        doubleCoins = coins * 2;
        chooseDoubleCoinsText.text = doubleCoins.ToString();
    }

    /// <summary>
    /// Respawn runs as soon as ShowRewardedVideo returns; nothing here waits for a result from it.
    /// </summary>
    public void FreeRespawn()
    {
        UnityAnalyticsIntegration.Instance.AnalyzeRespawnFree(0);
        AdsManager.Instance.ShowRewardedVideo();

        Respawn();
        
        startRespCircle = false;
        currentAmount = 100;
    }

    /// <summary>
    /// A respawn needs more than 50 coins, so with exactly 50 the not-enough panel opens. The cost
    /// comes out of this round's coins, which lowers what EndGame later saves: 80 becomes 30.
    /// </summary>
    public void MoneyRespawn()
    {
        if (coins > coinsForRespawn)
        {
            coins -= coinsForRespawn;
            UnityAnalyticsIntegration.Instance.AnalyzeRespawnByMoney(0);
            Respawn();

            // Stops the respawn countdown so its CircleCounter no longer ticks toward EndGame.
            startRespCircle = false;
        }
        else
        {
            notEnoughCoins.SetActive(true);
            SoundManager.Instanse.cancel.Play();
        }

    }


    /// <summary>
    /// PlayerDie left the player at the camera centre with a kinematic body. These steps give it an
    /// upward speed of 50 and clear died so death checks resume. Clearing isKinematic hands it back
    /// to physics.
    /// </summary>
    void Respawn()
    {
        playerScript.RespawnAccelerate();
        questionPanel.SetActive(false);
        playerScript.died = false;
        playerScript.rb.isKinematic = false;
        SoundManager.Instanse.takeOff.Play();
    }

    /// <summary>
    /// This is the keep-coins choice: the round ends with coins unchanged.
    /// </summary>
    public void GetCurrentCoins()
    {
        EndGame();
    }


    /// <summary>
    /// coins is doubled before EndGame so the saved round total is the doubled one; 12 becomes 24.
    /// </summary>
    public void GetMultiplyCoins()
    {
        AdsManager.Instance.ShowRewardedVideo();
        coins *= 2;
        EndGame();
        UnityAnalyticsIntegration.Instance.AnalyzeDoubleMoney(0);

    }

    /// <summary>
    /// These values are the hand-off to the End scene: ScoreManager adds CoinsForRound to the saved
    /// total and compares Scores with the best.
    /// </summary>
    private void SaveValues()
    {
        SaveData.Scores = scores;
        SaveData.CoinsForRound = coins;

        Debug.Log("Coins: " + coins);
        Debug.Log("CoinsForRound : " + SaveData.CoinsForRound);
    }

    /// <summary>
    /// Values are saved before the scene load so the End scene can read them. CircleCounter also
    /// calls this when its time runs out.
    /// </summary>
    public void EndGame()
    {
        SaveValues();
        Application.LoadLevel("End");
        SoundManager.Instanse.mainTheme.Stop();

    }
  
}
