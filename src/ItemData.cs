/*
 * One storage slot's item: ID -1 means empty, the amount setter mirrors the count into the first
 * child's Text, and a click hides the base panel and selects this item in CurrentItem.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ItemData :  MonoBehaviour,IPointerClickHandler
{

	private int id = -1;
	private int ammount;
	public int Ammount {
		get {
			return ammount;
		}
		set {
			ammount = value;
			transform.GetChild (0).GetComponent<Text> ().text = ammount.ToString ();
		}
	}

	public int ID
	{
		get { return id; }
		private set { id = value; }
	}

	public string name;

	public GameObject basePanel;

	public void CheckAmmount()
	{
		// The slot is removed once the count reaches zero.
		if (ammount == 0) {
			Destroy (gameObject);
			CurrentItem.Instance.NextItem ();
		}
	}

	public void ItemInitialize(int id)
	{
		ID = id;
		Ammount = 1;
		GetComponent<Image> ().sprite = ItemDatabase.GetItemByID (id).Sprite;
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		
		basePanel.SetActive (false);
		CurrentItem.Instance.GetItem (ID); 
	}
}
