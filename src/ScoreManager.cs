/*
 * On the End scene, folds the finished round into the saved totals once in Start. It shows the
 * round score, adds the round's coins to the saved total, and saves the higher of the round score
 * and the best score. SetCoins and DecreaseCoins let other scripts change the saved total and its
 * label.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{

    public static ScoreManager Instance;

    public Text scoreText;
    public Text bestScoreText;
    public Text coinsText;

    private int bestScore;
    private int totalCoins;

    private int scores;
    public int coinsForRound;

    private JGameManager gameManager;

    void Awake()
    {
        // The time scale is reset because the game scene may have frozen it before loading this
        // one.
        Time.timeScale = 1;
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        gameManager = JGameManager.Instance;

        coinsForRound = SaveData.CoinsForRound;
        totalCoins = SaveData.Coins;
        bestScore = SaveData.BestScores;
        scores = SaveData.Scores;

        Debug.Log("COINS FOR ROUND: " + SaveData.CoinsForRound);
        GetScore();
    }

    public void GetScore()
    {
        scoreText.text = scores.ToString();

        // Each call adds the round coins again, so calling GetScore only once per scene keeps the
        // total right. Start does that. For example, 100 saved plus 24 from the round saves 124.
        totalCoins += coinsForRound;
        SetCoins(totalCoins);

        if (scores > bestScore)
        {
            SetBestScore(scores);
        }
        else
        {
            // This reads the same key as SaveData.BestScores with default 0, so the best score
            // stays as it was and its label is refreshed.
            SetBestScore(PlayerPrefs.GetInt("Best"));
        }
       
    }

    void SetBestScore(int bestScore)
    {
        SaveData.BestScores = bestScore;
        bestScoreText.text = bestScore.ToString();
    }


    public void SetCoins(int coins)
    {
        SaveData.Coins = coins;
        coinsText.text = coins.ToString();
    }

    /// <summary>
    /// Coins are spent only when the total covers the cost: 40 covers 40 and leaves 0. Otherwise
    /// the label turns red and false comes back with the coins untouched.
    /// </summary>
    public bool DecreaseCoins(int coinsDecrease)
    {
        if (totalCoins >= coinsDecrease)
        {
            totalCoins -= coinsDecrease;
            SaveData.Coins = totalCoins;
            coinsText.text = totalCoins.ToString();

            return true;
        }
        else
        {
            coinsText.color = Color.red;
            return false;
        }
 
    }

}
