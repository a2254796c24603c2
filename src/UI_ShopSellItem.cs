/*
 * One shop slot: Init stores the item and labels it "name price", and Click hands this slot to the
 * shop's buy button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ShopSellItem : MonoBehaviour
{
	public Image box;
	public Text label;
	public ItemAsset item;

	public void Init(ItemAsset shopItem)
	{
		item = shopItem;
		label.text = item.name + " " + item.price;
		gameObject.SetActive(true);
	}

	public void Disable()
	{
		gameObject.SetActive(false);
	}

	public void Selected(bool selected)
	{
		box.color = selected ? Color.green : Color.white;
	}

	public void Click()
	{
		GameController.instance.hud.shop.ShowBuyButton(true, this);
	}

	public void ConfirmBuy()
	{
		// With 40 gems, a price of 50 opens the gem-only store and buys nothing; a price of
		// exactly 40 is paid.
		if (GameController.instance.goods.Gems < item.price)
		{
			GameController.instance.hud.ShowGemIAPOnly();
			return;
		}
		GameController.instance.goods.RemoveGems(item.price);
		GameController.instance.goods.Spent(item.price);
		GameController.instance.hud.inventory.AddToInventory(item, 1, true);
	}
}
