using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemList : MonoBehaviour
{
	List<ItemAsset> items = new List<ItemAsset>();

	// Each line of Resources/items is "id,name,price"; item 0 is the empty item and has no prefab.
	void Awake()
	{
		foreach (string line in Resources.Load<TextAsset>("items").text.Split('\n', StringSplitOptions.RemoveEmptyEntries))
		{
			string[] f = line.Trim().Split(',');
			ItemAsset item = new ItemAsset { id = int.Parse(f[0]), name = f[1], price = int.Parse(f[2]) };
			if (item.id != 0)
			{
				item.prefab = Resources.Load<GameObject>("Items/" + item.name);
			}
			items.Add(item);
		}
	}

	public ItemAsset Item(int id)
	{
		return items.Find(i => i.id == id) ?? items.Find(i => i.id == 0);
	}
}
