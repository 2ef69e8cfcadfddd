/*
 * Builds the food storage grid at start: a fixed number of slots, each holding one ItemData, plus
 * an add button that sits in the slot after the last filled one. Purchases charge coins through
 * Stats and either stack onto an existing entry of the same ID or fill the first empty slot.
 */
using UnityEngine;
using System.Collections.Generic;


public class Inventory : MonoBehaviour 
{
	public static Inventory Instance;


	public GameObject inventoryPanel;
	private GameObject slotPanel;

	public GameObject inventorySlot;
	public GameObject inventoryItem;
	public GameObject addButton;
	private GameObject addBtn;

	private ItemData itemData;
	/// <summary>
	/// Number of slots created; slots and itemsDataArray both end up this long and are matched by
	/// index.
	/// </summary>
	int slotAmount = 35;

	public List<GameObject> slots = new List<GameObject> ();
	public List<ItemData> itemsDataArray = new List<ItemData> ();

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		slotPanel = inventoryPanel.transform.FindChild ("Food Panel").gameObject;
		for (int i = 0; i < slotAmount; i++) {
			
			slots.Add (Instantiate (inventorySlot));

			slots [i].transform.SetParent (slotPanel.transform);

			GameObject item = Instantiate (inventoryItem);
			item.transform.SetParent (slots [i].transform);

			itemsDataArray.Add (item.GetComponent<ItemData> ());

		}

		// The add button has to exist before AddItem runs, since AddItem moves it.
		AddButtonAppear ();

		AddItem (0);
		AddItem (0);

		AddItem (1);
		AddItem (1);
		AddItem (1);

	}

	public void AddItem(int id)
	{
		if (ItemDatabase.GetItemByID (id).Cost < Stats.Instance.coins) {
			Item itemToAdd = ItemDatabase.GetItemByID (id);

			// A stackable item already present gains one on its first matching entry; anything
			// else takes the first slot whose ID is -1.
			if (itemToAdd.Stackable && CheckIfItemsInInventory (id)) {

				for (int j = 0; j < itemsDataArray.Count; j++) {
					if (itemsDataArray [j].ID == id) {
						itemsDataArray [j].Ammount += 1;
						Stats.Instance.DecreaseCoins (itemToAdd.Cost);
						break;
					}
				}
			} else {
				for (int i = 0; i < itemsDataArray.Count; i++) {
					if (itemsDataArray [i].ID == -1) {

						// The add button moves to the following slot, so filling slot 0 puts it in
						// slot 1; the last slot keeps it where it is.
						if (i + 1 < slots.Count) {
							addBtn.transform.SetParent (slots [i + 1].transform);
							addBtn.transform.localPosition = Vector2.zero;
						}
					
						itemsDataArray [i].ItemInitialize (id);
						Stats.Instance.DecreaseCoins (itemToAdd.Cost);

						// The base panel is the parent of the food panel; ItemData hides it when
						// its slot is clicked.
						itemsDataArray [i].basePanel = slotPanel.transform.parent.gameObject;

						break;
					}
				}
			}
		}
	}


	public void RemoveItem(int id)
	{
		
	}

	void AddButtonAppear()
	{
		addBtn = Instantiate (addButton);
		addBtn.transform.SetParent (slots[0].transform);
		addBtn.transform.position = Vector2.zero;
	}

	/// <summary>
	/// Scans every slot and returns true on the first matching ID.
	/// </summary>
	bool CheckIfItemsInInventory(int id)
	{
		for (int i = 0; i < itemsDataArray.Count; i++) {
			if (itemsDataArray [i].ID == id) {
				return true;
			}
		}
		return false;
	}
}
