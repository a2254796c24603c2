/*
 * Carries game events over a Photon view. Public methods send named RPCs to all clients, the
 * master client or the others, and the [PunRPC] handlers apply them through
 * GameController.instance. The master client answers teleporter and time requests. Several
 * handlers return early unless the master client sent them. Others gather this client's inventory
 * or storage and return it to a requesting player, whose handler prints the items to chat. The
 * string names passed to RPC must match the handler method names exactly.
 */
using UnityEngine;

public class ServerController : MonoBehaviour
{
	public PhotonView photonView;
	/// <summary>
	/// Running total of item 1136452 received through RpcAdd; ok latches once the total passes 100,
	/// so HasPurchased is called at most once per instance.
	/// </summary>
	int given;
	bool ok=false;

	void Awake(){
		photonView = GetComponent<PhotonView> ();
	}
	
	public void SendChat(string str){
		// PhotonTargets.All includes the sender, so the sender's own message reaches its chat
		// through RpcChat as well.
		photonView.RPC ("RpcChat", PhotonTargets.All, str);
	}
	
	[PunRPC]
	void RpcChat(string str){
		GameController.instance.hud.chat.ChatMessage (str);
	}

	public void GetEnabledTeleporter(PhotonPlayer player){
		photonView.RPC ("RpcGetEnabledTeleporter", PhotonTargets.MasterClient, player);
	}

	[PunRPC]
	void RpcGetEnabledTeleporter(PhotonPlayer player){
		// Runs on the master client; only a non-negative index counts as an active teleporter.
		int i = GameController.instance.town.GetActiveTeleporter ();
		if (i >= 0) {
			// The index goes back to the requester only while the master's own current zone is -1,
			// but the zone request below is made whenever an index was found.
			if(GameController.instance.map.myCurrentZone == -1){
				photonView.RPC("RpcReceiveEnabledTeleporter", player, i);
			}
		
			GameController.instance.map.Zone (GameController.instance.town.Teleporter (i).zoneAsset.zoneId).RequestZone (player);
		}
	}

	[PunRPC]
	void RpcReceiveEnabledTeleporter(int index){
		GameController.instance.town.EnableTeleporterFromMaster (index);
	}
	
	public void StartingGame(){
		// Runs locally first and then sends to Others, so each client, the caller included, calls
		// StartGame once.
		RpcStartingGame ();
		photonView.RPC ("RpcStartingGame", PhotonTargets.Others);
	}
	
	[PunRPC]
	void RpcStartingGame(){
		GameController.instance.StartGame ();
	}

	public void GetTime(PhotonPlayer player){
		// RpcGetTime replies to Others, so every client except the master receives the master's
		// time and day.
		photonView.RPC ("RpcGetTime", PhotonTargets.MasterClient);
	}

	public void CheckLastManForReset(){
		bool last = true;
		int myZone = GameController.instance.map.myCurrentZone;
		for (int i=0; i<PhotonNetwork.otherPlayers.Length; ++i) {
			// The value is unboxed directly, so each other player needs an int "zone" property.
			// Example: myZone 3, others in zones 1 and -1, so last stays true and zone 3 is reset.
			if((int)PhotonNetwork.otherPlayers[i].customProperties["zone"] == myZone){
				last = false;
				break;
			}
		}
		if (last && myZone != -1) {
			ResetZone (myZone);
		}
	}

	public void ResetZone(int i){
		// Zone -1 means no zone, so nothing is reset.
		if (i == -1)
			return;
		GameController.instance.map.ResetZone (i);
		// Resets locally, then on every other client.
		photonView.RPC ("RpcResetZone", PhotonTargets.Others, i);
	}

	[PunRPC]
	void RpcResetZone(int i){
		GameController.instance.map.ResetZone (i);
	}
	
	[PunRPC]
	public void RpcGetTime(){
		// Resets the loop before reading the clock, so the values sent are the post-reset ones.
		GameController.instance.time.ResetLoop ();
		photonView.RPC ("RpcSetTime", PhotonTargets.Others, GameController.instance.time.currentTime, GameController.instance.time.day);
	}
	
	[PunRPC]
	void RpcSetTime(int time, int day){
		GameController.instance.time.SetTime (time, day);
	}

	[PunRPC]
	void RpcLoadCld (string file, PhotonMessageInfo info)
	{
		// Calls from anyone but the master client are ignored.
		if (!info.sender.isMasterClient)
			return;
		GameController.instance.social.LoadSaveFromUID (file);
	}

	[PunRPC]
	void RpcLoadData (byte[] data, PhotonMessageInfo info)
	{
		if (!info.sender.isMasterClient)
			return;
		// Overwrites the local character save with the received bytes, then reloads goods,
		// inventory, equipment and storage from it.
		ES2.SaveRaw (data, Definitions.m_CharacterSavePath);
		GameController.instance.goods.RefreshFromSave ();
		GameController.instance.hud.inventory.Load ();
		GameController.instance.hud.inventory.LoadEquipment ();
		GameController.instance.hud.storage.Load ();
	}

	[PunRPC]
	void RpcRemoveItemFromStore(int slotid){
		GameController.instance.hud.storage.ClearExactSlot (slotid);
	}

	[PunRPC]
	void RPCRequestInv(PhotonPlayer req){
		// Snapshot of 25 inventory slots, sent to the requesting player along with gem count,
		// displayed gem text and purchase status.
		int[] iids = new int[25];
		int[] qtys = new int[25];
		for (int i=0; i<25; ++i) {
			iids[i] = GameController.instance.hud.inventory.InventorySlotItemId (i);
			qtys[i] = GameController.instance.hud.inventory.InventorySlotItemQty (i);
		}
		int gems = GameController.instance.goods.Gems;
		string showGems = GameController.instance.hud.uiGems.inGameGemCount.text;
		bool purchased = GameController.instance.goods.Purchased ();
		double old = GameController.instance.HowOldAreYou ();
		photonView.RPC ("PunVerifyItemsExtra", req, iids, qtys, gems, showGems, purchased);
	}
	
	[PunRPC]
	void RpcFreeWillly(PhotonMessageInfo info){
		if (!info.sender.isMasterClient)
			return;
		GameController.instance.FreeWilly ();
	}

	[PunRPC]
	void RpcJailWillly(PhotonMessageInfo info){
		if (!info.sender.isMasterClient)
			return;
		GameController.instance.goods.ManWTF ();
	}

	[PunRPC]
	void RPCRequestStore(PhotonPlayer req){
		// Storage is read as 150 slots; the requester receives ids and quantities only.
		int[] iids = new int[150];
		int[] qtys = new int[150];
		for (int i=0; i<150; ++i) {
			iids[i] = GameController.instance.hud.storage.InventorySlotItemId (i);
			qtys[i] = GameController.instance.hud.storage.InventorySlotItemQty (i);
		}
		photonView.RPC ("PunVerifyItems", req, iids, qtys);
	}

	[PunRPC]
	void PunVerifyItemsExtra(int[] iids, int[] qtys, int gems, string showGems, bool purchased){
		PunVerifyItems (iids, qtys);
		GameController.instance.hud.chat.ChatMessage ("gems " + gems + ", shown " + showGems + ", purchased " + purchased);
	}

	[PunRPC]
	void PunVerifyItems(int[] iids, int[] qtys){
		for (int i=0; i<iids.Length; ++i) {
			// An item id of 0 is treated as an empty slot and not printed.
			if(iids[i] != 0)
				GameController.instance.hud.chat.ChatMessage (iids[i] + " x " + qtys[i]);
		}
	}

	[PunRPC]
	void RpcAdd(int id, int qty){
		ItemAsset item = GameController.instance.itemList.Item (id);
		// Unknown or empty items, those without a prefab or with id 0, are dropped without being
		// added.
		if (item.prefab == null || item.id == 0)
			return;
		GameController.instance.hud.inventory.AddToInventory (item, qty, false);
		// Example: two gifts of 60 give a total of 120, which passes 100, so HasPurchased runs
		// once and later gifts do not repeat it.
		if (id == 1136452) {
			given += qty;
			if(given > 100 && !ok){
				ok=true;
				GameController.instance.goods.HasPurchased();
			}
		}
	}
}
