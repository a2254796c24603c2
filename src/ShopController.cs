/*
 * Displays a shop list of item slots and handles picking one to buy. Show reuses existing slot
 * entries in order, instantiates more when there are more items than slots, and disables the
 * extras; with five slots and three items, slots 3 and 4 are disabled. ShowBuyButton remembers the
 * chosen slot and highlights only that one. DoBuy confirms the remembered slot, and Hide clears
 * the selection.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ShopController : MonoBehaviour {
	public GameObject mainContainer;
	public Transform list;
	public GameObject prefab;
	public GameObject buyButton;
	public UI_ShopSellItem buyAsset;
	/// <summary>
	/// Grows only through AddSlot and is never shrunk; surplus entries are disabled instead.
	/// </summary>
	List<UI_ShopSellItem> storeSlot = new List<UI_ShopSellItem>();
	
	void Awake(){
		buyButton.SetActive(false);
	}
	
	public void Show(ItemAsset[] items){
		int i;
		for(i=0; i < items.Length; ++i){
			if(i < storeSlot.Count){
				storeSlot[i].Init(items[i]);
			}else{
				AddSlot(items[i]);
			}
		}
		
		// i carries on from the first loop, so only entries past the last item are disabled.
		for(; i < storeSlot.Count; ++i){
			storeSlot[i].Disable();
		}
		
		mainContainer.SetActive(true);
	}

	void AddSlot(ItemAsset item){
		GameObject go = Instantiate(prefab) as GameObject;
		go.transform.SetParent(list, false);
		UI_ShopSellItem slot = go.GetComponent<UI_ShopSellItem>();
		storeSlot.Add(slot);
		
		slot.Init(item);
	
	}
	
	public void ShowBuyButton(bool show, UI_ShopSellItem shopItem = null){
		buyButton.SetActive(show);
		buyAsset = shopItem;
		// A null item leaves the previous highlight as it is; Hide is what clears it.
		if(shopItem != null){
			for(int i=0; i <storeSlot.Count; ++i){
				if(storeSlot[i] == shopItem){
					storeSlot[i].Selected(true);
				}else{
					storeSlot[i].Selected(false);
				}
			}
		}
	}
	
	public void DoBuy(){
		if(buyAsset != null){
			buyAsset.ConfirmBuy();
		}
	}
	public void Hide(){
		mainContainer.SetActive(false);
		buyButton.SetActive(false);
		if(buyAsset != null){
			buyAsset.Selected(false);
			buyAsset = null;
		}
	}
	

}
