/*
 * Loads every food definition from Resources/Item.json once, in the static constructor on first
 * use, and serves lookups by ID.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public static class ItemDatabase
{

	public static List<Item> dataBase = new List<Item>();
	static JsonData itemData;

	static ItemDatabase()
	{

		itemData = JsonMapper.ToObject(Resources.Load<TextAsset>("Item").text);
		ConstructItemDatabase ();
	}
	public static Item GetItemByID(int id)
	{
		// Linear search that returns null when no entry has the ID, so callers reading Sprite or
		// Cost need an ID present in the JSON.
		for (int i = 0; i < dataBase.Count; i++) {
			if (dataBase [i].ID == id) {
				return dataBase [i];	
			}
		}
		return null;
	}

	 static void ConstructItemDatabase()
	{
		for (int i = 0; i < itemData.Count; i++) {
			// Each JSON entry needs the keys id, name, value, cost, level, slug and stackable.
			dataBase.Add(new Item((int)itemData[i]["id"],itemData[i]["name"].ToString(), (int)itemData[i]["value"],(int)itemData[i]["cost"],(int)itemData[i]["level"],itemData[i]["slug"].ToString(),(bool)itemData[i]["stackable"]));		
		}
	}
}
