/*
 * Plain food definition built from JSON; its sprite is loaded by slug from Resources/Sprites/Food
 * when constructed.
 */
using UnityEngine;

public class Item  
{
	 

	public int ID { get; set; }

	public string Name { get; set; }

	public int Value { get; set; }

	public int Cost {get; set;}

	public int Level {get; set; }

	public string Slug { get; set; }

	public Sprite Sprite { get; set; }

	public bool Stackable { get; set; }

	public Item(int id, string name, int value, int cost, int level, string slug, bool stackable)
	{
		this.ID = id;
		this.Name = name;
		this.Value = value;
		this.Cost = cost;
		this.Level = level;
		this.Slug = slug;
		this.Sprite = Resources.Load<Sprite> ("Sprites/Food/"+slug);
		this.Stackable = stackable;
	}

	/// <summary>
	/// The parameterless constructor gives an item with ID -1, the same marker slots use for empty.
	/// </summary>
	public Item()
	{
		this.ID = -1;
	}


}
