/*
 * A slot button that loads its own icon from Resources and, when clicked, shows the kitchen's shop
 * panels while hiding the fridge panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AddButton : MonoBehaviour,IPointerClickHandler
{
	private string addName = "add";
	private Sprite sprite;

	private GameObject eatPanel;
	private GameObject fridgePanel;

	private Inventory inventory;

	void Start()
	{
		sprite = Resources.Load<Sprite>("Sprites/"+addName);
		GetComponent<Image>().sprite = sprite;

		inventory = Inventory.Instance;
		// Both panels are found by name under the "Kitchen" object, so renaming either child
		// breaks these lookups.
		eatPanel = GameObject.Find ("Kitchen").transform.FindChild ("Shop Panels").gameObject;
		fridgePanel = GameObject.Find("Kitchen").transform.FindChild("Fridge Panel").gameObject;
	}

	public void AddFood()
	{
		
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		eatPanel.SetActive (true);
		fridgePanel.SetActive (false);
	}
}
