/*
 * The player's saved coins in the kitchen scene, loaded in Awake. Inventory spends them on food.
 */
using UnityEngine;

public class Stats : MonoBehaviour
{
    public static Stats Instance;

    public int coins;

    void Awake()
    {
        Instance = this;
        coins = SaveData.Coins;
    }

    /// <summary>
    /// Coins are spent only when they cover the cost, and the rest is saved; otherwise false comes
    /// back with the coins untouched.
    /// </summary>
    public bool DecreaseCoins(int coinsDecrease)
    {
        if (coins >= coinsDecrease)
        {
            coins -= coinsDecrease;
            SaveData.Coins = coins;
            return true;
        }
        return false;
    }
}
