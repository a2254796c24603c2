/*
 * Item data: an id, a prefab, and a price that ConfirmBuy compares with gems.
 */
using UnityEngine;

public class ItemAsset : ScriptableObject
{
	public int id;
	public GameObject prefab;
	public int price;
}
