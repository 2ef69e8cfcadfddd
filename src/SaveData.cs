/*
 * Typed static wrappers over PlayerPrefs keys for the tutorial flag, best stage, coins, round
 * coins, score, best score and shop panel position. Each getter supplies a default when the key is
 * absent: 0, or 50 for the panel position. Each setter writes the key and calls PlayerPrefs.Save
 * straight away, so every assignment reaches storage.
 */
using UnityEngine;

public static class SaveData
{
    /// <summary>
    /// 0 means the tutorial still has to be shown; JGameManager.CLoseTutorial stores 1.
    /// </summary>
    public static int ShowTutorial
    {
        get
        {
            return PlayerPrefs.GetInt("ShowTutorial", 0);
        }
        set
        {
            PlayerPrefs.SetInt("ShowTutorial", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// This holds the highest stage index reached, under the plural key Achievements.
    /// JGameManager.NewStage raises it.
    /// </summary>
    public static int Achievement
    {
        get
        {
            return PlayerPrefs.GetInt("Achievements", 0);
        }

        set
        {
            PlayerPrefs.SetInt("Achievements", value);
            PlayerPrefs.Save();
        }
    }

    public static int Coins
    {
        get
        {
            return PlayerPrefs.GetInt("Coins", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Coins", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// This is the hand-off from a finished round to the End scene. It is written by
    /// JGameManager.SaveValues and read by ScoreManager.
    /// </summary>
    public static int CoinsForRound
    {

        get
        {
            return PlayerPrefs.GetInt("CoinsForRound", 0);
        }
        set
        {
            PlayerPrefs.SetInt("CoinsForRound", value);
            PlayerPrefs.Save();
        }
    }

    public static int Scores
    {

        get
        {
            return PlayerPrefs.GetInt("Scores", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Scores", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// This is stored under "Best", which ScoreManager also reads directly with PlayerPrefs.
    /// </summary>
    public static int BestScores
    {
        get
        {
            return PlayerPrefs.GetInt("Best", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Best", value);
            PlayerPrefs.Save();
        }
    }

    public static float ShopPanelPosition
    {
        get
        {
            return PlayerPrefs.GetFloat("ShopPanelPos", 50f);
        }
        set
        {
            PlayerPrefs.SetFloat("ShopPanelPos", value);
            PlayerPrefs.Save();
        }
    }
}
