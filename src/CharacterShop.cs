/*
 * Loads this shop item's bought state from Shop in Start. While the item's world x stays within
 * 0.5 of zero, each frame it doubles the item's scale and asks Shop to show its index. Outside
 * that window it returns the item to unit scale.
 */
using UnityEngine;

public class CharacterShop : MonoBehaviour
{

    private Transform tform;

    private Vector2 destinationScale = new Vector2(2, 2);
    private Vector2 originScale = Vector2.one;

    private Shop shop;

    private float modul;

    public int index;
    public int price;
    public bool bought;

    public string charName;

    void Awake()
    {
        tform = transform;
    }

    void Start()
    {
        shop = Shop.Instanse;
        bought = shop.CheckSavedChar(charName);
    }

    // Update is called once per frame
    void Update()
    {       
        modul = Mathf.Abs(tform.position.x);
        Mathf.Clamp(modul, 1, 2);

        // Both ends of the window are open, so x = ±0.5 counts as outside. ShowCharacter is called
        // on every frame the item stays inside, not just once.
        if (tform.position.x < 0.5f && tform.position.x > -0.5f)
        {       
            tform.localScale = destinationScale;
            shop.ShowCharacter(index);
        }
        else
        {
            tform.localScale = originScale;
        }

    }
}
