/*
 * The character shop on the End scene. The CharacterShop items sit on a panel that the player
 * scrolls; the one that comes within the centre window is snapped to the centre and shown. A bought
 * one becomes current, an unbought one shows its price and can be bought with the saved coins. Bought
 * characters are saved under their names, and the panel position is saved for the next visit.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
    public static Shop Instanse;

    public int currentItem;
    private int shownItem;

    public Transform panel;
    public CharacterShop[] characters;
    public Text priceText;

    void Awake()
    {
        Instanse = this;
        currentItem = PlayerPrefs.GetInt("CurrentCharacter");
    }

    void Start()
    {
        panel.position = new Vector2(SaveData.ShopPanelPosition, panel.position.y);
    }

    /// <summary>
    /// The first character is bought from the start; the others once their name is saved as 1.
    /// </summary>
    public bool CheckSavedChar(string charName)
    {
        return charName == characters[0].charName || PlayerPrefs.GetInt(charName) == 1;
    }

    public void ShowCharacter(int index)
    {
        shownItem = index;
        CharacterShop character = characters[index];
        panel.position = new Vector2(panel.position.x - character.transform.position.x, panel.position.y);

        if (character.bought)
        {
            currentItem = index;
            priceText.text = "";
        }
        else
        {
            priceText.text = character.price.ToString();
        }
    }

    /// <summary>
    /// Buys the shown character through ScoreManager.DecreaseCoins; with too few coins the price
    /// turns red and nothing is bought.
    /// </summary>
    public void BuyCharacter()
    {
        CharacterShop character = characters[shownItem];
        if (character.bought)
        {
            return;
        }

        if (ScoreManager.Instance.DecreaseCoins(character.price))
        {
            character.bought = true;
            PlayerPrefs.SetInt(character.charName, 1);
            PlayerPrefs.Save();
            ShowCharacter(shownItem);
        }
        else
        {
            priceText.color = Color.red;
        }
    }

    public void SavePanelPosition()
    {
        SaveData.ShopPanelPosition = panel.position.x;
    }
}
