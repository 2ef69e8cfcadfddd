/*
 * Handles main-menu buttons. Play saves the shop's selected item as CurrentCharacter, which
 * JGameManager reads when it spawns the player, and loads the Game scene. The panel methods toggle
 * whatever GameObject a UI event passes in. Update adds 10 saved coins on key 1 and deletes all
 * PlayerPrefs on Space.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{

    void Start()
    {
       
    }

    void Update()
    {
        Cheet();

        if (Input.GetKeyDown(KeyCode.Space))
        {
            PlayerPrefs.DeleteAll();
            Debug.Log("DeleteAll PlayerPrefs");
        }
    }

    public void Play()
    {
        SoundManager.Instanse.menuTheme.Stop();
        Application.LoadLevel("Game");

   
        // This index must line up with JGameManager.characers, because the game scene spawns
        // characers at this index.
        PlayerPrefs.SetInt("CurrentCharacter", Shop.Instanse.currentItem);
        Shop.Instanse.SavePanelPosition();
        
    }

  

    public void ClosePanel(GameObject panel)
    {
        panel.SetActive(false);
    }

    public void OpenPanel(GameObject panel)
    {
        panel.SetActive(true);
    }

    void Cheet()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            // SaveData writes and saves at once. ScoreManager then refreshes the coin label with
            // the new total.
            SaveData.Coins += 10;
            Debug.Log("Cheet");

            ScoreManager.Instance.SetCoins(SaveData.Coins);
        }
    }
}
