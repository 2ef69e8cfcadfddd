/*
 * Shows one selected food from the inventory's slot list with its amount, lets the player cycle
 * through occupied slots, and consumes one unit on click. It works on the same ItemData list as
 * Inventory, and an ID of -1 marks an empty slot throughout.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CurrentItem : MonoBehaviour,IPointerClickHandler 
{
	public static CurrentItem Instance;

	private Inventory inventory;

	public ItemData currentItem;

	private int currentItemIndex;

	public List<ItemData> itemsData = new List<ItemData> ();

	private Image currentItemImage;

	public Text ammountCurrentItem;

	private int ammount;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		currentItemIndex = 0;

		inventory = GameObject.Find ("Inventory").GetComponent<Inventory> ();
		// Takes the inventory's list reference, so both components see the same slot entries and
		// amount changes.
		itemsData = inventory.itemsDataArray;

		currentItemImage = GetComponent<Image> ();
	
		// Only the first slot decides the start state; if it is empty the image and amount text
		// are hidden.
		if (itemsData[0].ID != -1) {

			SetItemSprite (itemsData [0].ID);
			currentItem = itemsData [0];

			ammount = itemsData [0].Ammount;
			ammountCurrentItem.text = ammount.ToString ();

		}else{
			currentItemImage.enabled = false;
			ammountCurrentItem.enabled = false;
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		Item currenItem = ItemDatabase.GetItemByID (itemsData [currentItemIndex].ID);

		Debug.Log (currenItem.Name);

		ammount = --itemsData [currentItemIndex].Ammount;
		ammountCurrentItem.text = ammount.ToString ();
		Debug.Log (ammount);

		// CheckAmmount destroys the slot object and advances the selection once its amount reaches
		// zero.
		itemsData [currentItemIndex].CheckAmmount ();
	}

	public void RemoveCurrentItem()
	{
		

	}


	public void GetItem(int id)
	{
		// The index stays when its slot already holds this ID (NextItem, PrevItem); a slot click
		// moves it to the first slot with the ID.
		if (itemsData [currentItemIndex].ID != id)
			currentItemIndex = itemsData.FindIndex (i => i.ID == id);

		SetItemSprite (id);

		ItemData newItem = itemsData.ElementAtOrDefault (currentItemIndex);
		// ElementAtOrDefault yields null when no slot has this ID, and Unity's bool conversion treats
		// null or destroyed components as false, so that case only logs.
		if (newItem) {
			ammount = newItem.Ammount;
			ammountCurrentItem.text = ammount.ToString ();
		} else {
			Debug.Log ("Item doesn't exist");
		}
	}

	void SetItemSprite(int id)
	{
		currentItemImage.sprite = ItemDatabase.GetItemByID (id).Sprite;
	}

	public void NextItem()
	{
		if (!itemsData.Exists (i => i.ID > -1))
			return;
		currentItemIndex++;
		if (currentItemIndex > itemsData.Count - 1) {
			currentItemIndex = 0;
		}
		// Empty slots are skipped by calling NextItem again, e.g. IDs [5, -1, 7] at index 0 step
		// to index 1, then on to 2 and select ID 7.
		if (itemsData [currentItemIndex].ID > -1) {
			
			currentItem = itemsData [currentItemIndex];
			GetItem (currentItem.ID);
		} else {
			NextItem ();
		}
	}

	public void PrevItem()
	{
		if (!itemsData.Exists (i => i.ID > -1))
			return;
		currentItemIndex--;
		if (currentItemIndex < 0) {
			currentItemIndex = itemsData.Count - 1;
		}
		if (itemsData [currentItemIndex].ID > -1) {

			currentItem = itemsData [currentItemIndex];
			GetItem (currentItem.ID);
		} else {
			PrevItem ();
		}

	}
}
