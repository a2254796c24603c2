/*
 * Calls the server controller on the root's first child, directly or as an RPC through Play, and
 * checks the printed RPC lines and the game state after. Messages sent with Play.Call and a
 * PhotonMessageInfo from player 2 come from another sender, those sent with Play.Rpc from this
 * player; LoadDataAndCloud checks that only the latter take effect.
 */
using UnityEngine;
using Xunit;

public class ServerTests
{
	// Slot 0 of the saved storage holds 3 of item 3.
	static GameController LoadWithStorage()
	{
		return Play.Load(() =>
		{
			// One 150-slot array is saved under both keys.
			var slots = new int[150];
			slots[0] = 3;
			ES2.Save(slots, Play.Save + "storage");
			ES2.Save(slots, Play.Save + "storageQty");
		});
	}

	[Fact]
	public void SendChat()
	{
		GameController game = Play.Load();
		Assert.Equal("RPC RpcChat -> All (hi)\n", Play.Output(() => Play.Server(game).SendChat("hi")));
		Assert.Equal("hi\n", game.hud.chat.text.text);
	}

	[Fact]
	public void GetEnabledTeleporter()
	{
		GameController game = Play.Load();
		var two = new PhotonPlayer(false, 2);
		PhotonNetwork.otherPlayers = new[] { two };
		// With no teleporter enabled nothing is sent; once teleporter 1 is on, player 2 gets it
		// and seed 7, and after moving to zone 0 only the seed.
		Assert.Equal("", Play.Output(() => Play.Server(game).GetEnabledTeleporter(two)));
		game.town.EnableTeleporterFromMaster(1);
		game.map.zones[1].seed = 7;
		Assert.Equal("RPC RpcReceiveEnabledTeleporter -> 2 (1)\nRPC RpcReceiveSeed -> 2 (7)\n", Play.Output(() => Play.Server(game).GetEnabledTeleporter(two)));
		game.map.myCurrentZone = 0;
		Assert.Equal("RPC RpcReceiveSeed -> 2 (7)\n", Play.Output(() => Play.Server(game).GetEnabledTeleporter(two)));
		Play.Rpc(game, "RpcReceiveEnabledTeleporter", 0);
		Assert.Equal(0, game.town.GetActiveTeleporter());
		Assert.False(game.town.teleporters[1].gameObject.activeSelf);
	}

	[Fact]
	public void StartingGame()
	{
		GameController game = Play.Load();
		Assert.Equal("RPC RpcStartingGame -> Others ()\n", Play.Output(Play.Server(game).StartingGame));
		Assert.True(game.hud.gameHUD.activeSelf);
		Assert.False(game.hud.menu.gameObject.activeSelf);
	}

	[Fact]
	public void GetTime()
	{
		GameController game = Play.Load();
		game.time.SetTime(1250, 2);
		Assert.Matches(@"^RPC RpcSetTime -> Others \((49|50), 4\)\n$", Play.Output(() => Play.Server(game).GetTime(PhotonNetwork.player)));
		Play.Rpc(game, "RpcSetTime", 30, 5);
		Assert.Equal(5, game.time.day);
		Assert.InRange(game.time.currentTime, 29, 30);
	}

	[Fact]
	public void LastManResetsZone()
	{
		GameController game = Play.Load();
		var two = new PhotonPlayer(false, 2);
		two.customProperties["zone"] = 1;
		PhotonNetwork.otherPlayers = new[] { two };
		game.map.myCurrentZone = 1;
		game.map.zones[1].seed = 7;
		// While player 2 is still in zone 1 no reset is sent; once they are in zone 0 the zone is
		// reset for others and gets a new seed; zone -1 sends nothing.
		Assert.Equal("", Play.Output(Play.Server(game).CheckLastManForReset));
		two.customProperties["zone"] = 0;
		Assert.Equal("RPC RpcResetZone -> Others (1)\n", Play.Output(Play.Server(game).CheckLastManForReset));
		Assert.NotEqual(7, game.map.zones[1].seed);
		game.map.myCurrentZone = -1;
		Assert.Equal("", Play.Output(Play.Server(game).CheckLastManForReset));
	}

	[Fact]
	public void LoadDataAndCloud()
	{
		GameController game = LoadWithStorage();
		game.goods.AddGem(33);
		game.hud.inventory.AddToInventory(game.itemList.Item(2), 3, true);
		// The raw save of this first game is the payload for RpcLoadData in a second, fresh game.
		byte[] save = ES2.LoadRaw(Definitions.m_CharacterSavePath);

		game = Play.Load();
		PhotonPlayer other = new PhotonPlayer(false, 2);
		PhotonNetwork.otherPlayers = new[] { other };
		// From player 2 the data is ignored and the balance stays 0; from this player it loads 33
		// gems, the inventory and the storage.
		Play.Call(Play.Server(game), "RpcLoadData", save, new PhotonMessageInfo(other));
		Assert.Equal("0", game.hud.uiGems.inGameGemCount.text);
		Play.Rpc(game, "RpcLoadData", save);
		Assert.Equal("33", game.hud.uiGems.inGameGemCount.text);
		Assert.Equal((2, 3), (game.hud.inventory.InventorySlotItemId(0), game.hud.inventory.InventorySlotItemQty(0)));
		Assert.Equal(3, game.hud.storage.InventorySlotItemId(0));

		// A resume then a pause writes a cloud copy holding 33; one more gem makes 34, which
		// RpcLoadCld from this player replaces with the cloud's 33.
		Play.Call(game.social, "OnApplicationPause", false);
		Play.Call(game.social, "OnApplicationPause", true);
		game.goods.AddGem(1);
		Play.Call(Play.Server(game), "RpcLoadCld", game.uid, new PhotonMessageInfo(other));
		Assert.Equal(34, game.goods.Gems);
		Play.Rpc(game, "RpcLoadCld", game.uid);
		Assert.Equal(33, game.goods.Gems);
	}

	[Fact]
	public void RequestsReachTheVerifiers()
	{
		GameController game = LoadWithStorage();
		game.hud.inventory.AddToInventory(game.itemList.Item(2), 4, false);
		Play.Rpc(game, "RPCRequestInv", PhotonNetwork.player);
		// The chat gets one line per held stack as id x qty, then a status line; the store request
		// adds the storage stacks the same way.
		Assert.Equal("2 x 4\ngems 0, shown 0, purchased False\n", game.hud.chat.text.text);
		Play.Rpc(game, "RPCRequestStore", PhotonNetwork.player);
		Assert.EndsWith("False\n3 x 3\n", game.hud.chat.text.text);
	}

	[Fact]
	public void RemoveItemFromStore()
	{
		GameController game = LoadWithStorage();
		Play.Rpc(game, "RpcRemoveItemFromStore", 0);
		Assert.Equal((0, 0), (game.hud.storage.InventorySlotItemId(0), game.hud.storage.InventorySlotItemQty(0)));
	}

	[Fact]
	public void AddAndPurchase()
	{
		GameController game = Play.Load();
		Play.Rpc(game, "RpcAdd", 99, 5);
		Play.Rpc(game, "RpcAdd", 1136452, 60);
		// Only the second add fills slot 0; after its 60 no purchase is recorded, and after 50
		// more one is.
		Assert.Equal((1136452, 60), (game.hud.inventory.InventorySlotItemId(0), game.hud.inventory.InventorySlotItemQty(0)));
		Assert.False(game.goods.Purchased());
		Play.Rpc(game, "RpcAdd", 1136452, 50);
		Assert.True(game.goods.Purchased());
	}
}
