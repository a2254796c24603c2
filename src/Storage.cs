/*
 * Keeps 150 storage slots as parallel id and quantity arrays. They are loaded in Awake from the
 * storage and storageQty tags and written back by Save, while Show and Hide toggle the panel.
 */
using UnityEngine;

public class Storage : MonoBehaviour
{
	int[] itemIds = new int[150];
	int[] itemQtys = new int[150];

	void Awake()
	{
		Load();
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void Load()
	{
		if (ES2.Exists(Definitions.m_CharacterSavePath + "&tag=storage"))
		{
			itemIds = ES2.Load<int[]>(Definitions.m_CharacterSavePath + "&tag=storage");
			itemQtys = ES2.Load<int[]>(Definitions.m_CharacterSavePath + "&tag=storageQty");
		}
	}

	public void Save()
	{
		ES2.Save(itemIds, Definitions.m_CharacterSavePath + "&tag=storage");
		ES2.Save(itemQtys, Definitions.m_CharacterSavePath + "&tag=storageQty");
	}

	public void ClearExactSlot(int i)
	{
		// Both arrays are zeroed at index i, keeping id and quantity in step; other slots do not
		// move.
		itemIds[i] = 0;
		itemQtys[i] = 0;
	}

	public int InventorySlotItemId(int i)
	{
		return itemIds[i];
	}

	public int InventorySlotItemQty(int i)
	{
		return itemQtys[i];
	}
}
