/*
 * Keeps 25 inventory slots as parallel id and quantity arrays, with id 0 meaning empty, plus 6
 * equipment ids. All three are loaded from and saved to their own tags of the character file.
 */
using UnityEngine;

public class InventoryManager : MonoBehaviour
{
	int[] itemIds = new int[25];
	int[] itemQtys = new int[25];
	int[] equipment = new int[6];

	// Loaded in Awake, so the first GameController.Save writes the saved inventory back, not an empty one.
	void Awake()
	{
		Load();
		LoadEquipment();
	}

	public void AddToInventory(ItemAsset item, int qty, bool save)
	{
		// Stacks onto the slot already holding this id, else takes the first empty one. With ids
		// 5,0, adding id 7 fills slot 1. With no match and no empty slot the index is -1 and the
		// write throws.
		int slot = System.Array.IndexOf(itemIds, item.id);
		if (slot < 0)
		{
			slot = System.Array.IndexOf(itemIds, 0);
		}
		itemIds[slot] = item.id;
		itemQtys[slot] += qty;
		if (save)
		{
			Save();
		}
	}

	public int InventorySlotItemId(int i)
	{
		return itemIds[i];
	}

	public int InventorySlotItemQty(int i)
	{
		return itemQtys[i];
	}

	public void Load()
	{
		if (ES2.Exists(Definitions.m_CharacterSavePath + "&tag=inventory"))
		{
			// Loaded arrays replace the 25-slot defaults, so the slot count follows the saved
			// data.
			itemIds = ES2.Load<int[]>(Definitions.m_CharacterSavePath + "&tag=inventory");
			itemQtys = ES2.Load<int[]>(Definitions.m_CharacterSavePath + "&tag=inventoryQty");
		}
	}

	public void LoadEquipment()
	{
		if (ES2.Exists(Definitions.m_CharacterSavePath + "&tag=equipment"))
		{
			equipment = ES2.Load<int[]>(Definitions.m_CharacterSavePath + "&tag=equipment");
		}
	}

	public void Save()
	{
		ES2.Save(itemIds, Definitions.m_CharacterSavePath + "&tag=inventory");
		ES2.Save(itemQtys, Definitions.m_CharacterSavePath + "&tag=inventoryQty");
		ES2.Save(equipment, Definitions.m_CharacterSavePath + "&tag=equipment");
	}

	public void Close()
	{
		GameController.instance.hud.itemInfo.gameObject.SetActive(false);
	}
}
