/*
 * Checks the gem balance kept by the game's goods: a saved balance read at start, saves on add and
 * remove, the spending check against purchases, rereading the save, and the jail and free
 * messages. Each Play.Load gives a fresh save folder and reset static flags.
 */
using UnityEngine;
using Xunit;

public class GoodsTests
{
	[Theory]
	[InlineData(120, "120", false)]
	[InlineData(10000, "10000", false)]
	[InlineData(10001, "0", true)]
	public void SavedBalanceLoadsAtStart(int saved, string shown, bool flagged)
	{
		// The hook saves the balance before the scene is laid out, so start reads it. With 10000
		// it shows as is; with 10001 it shows 0 and fingHacker and Hacker() are both set.
		GameController game = Play.Load(() => ES2.Save(saved, Play.Save + "gems"));
		Assert.Equal(shown, game.hud.uiGems.inGameGemCount.text);
		Assert.Equal(flagged, GameController.fingHacker);
		Assert.Equal(flagged, game.Hacker());
	}

	[Fact]
	public void AddAndRemoveSave()
	{
		GameController game = Play.Load();
		string output = Play.Output(() => game.goods.AddGem(30));
		// Adding alone writes no inventory file; the removal after it leaves gems, inventory and
		// storage saved, and each change plays the gem sound once.
		Assert.False(ES2.Exists(Play.Save + "inventory"));
		output += Play.Output(() => game.goods.RemoveGems(10));
		Assert.Equal("Sound gem\nSound gem\n", output);
		Assert.Equal("20", game.hud.uiGems.inGameGemCount.text);
		Assert.Equal(20, ES2.Load<int>(Play.Save + "gems"));
		Assert.True(ES2.Exists(Play.Save + "inventory") && ES2.Exists(Play.Save + "storage"));
	}

	[Fact]
	public void BigSpenderWithoutPurchase()
	{
		GameController game = Play.Load();
		game.goods.Spent(500);
		Assert.False(game.FukNut);
		// Spending adds up: 500 then 300 makes 800, which trips FukNut, while after a recorded
		// purchase the same 800 does not.
		game.goods.Spent(300);
		Assert.True(game.FukNut);

		game = Play.Load();
		game.goods.HasPurchased();
		Assert.True(game.goods.Purchased());
		game.goods.Spent(800);
		Assert.False(game.FukNut);
	}

	[Fact]
	public void RefreshFromSave()
	{
		GameController game = Play.Load();
		ES2.Save(75, Play.Save + "gems");
		game.goods.RefreshFromSave();
		Assert.Equal("75", game.hud.uiGems.inGameGemCount.text);
		ES2.Delete(Play.Save + "gems");
		game.goods.RefreshFromSave();
		Assert.Equal(0, game.goods.Gems);
	}

	[Fact]
	public void HackerIsJailedAndFreed()
	{
		GameController game = Play.Load();
		PhotonNetwork.offlineMode = true;
		Assert.DoesNotContain("Disconnected", Play.Output(() => game.goods.ManWTF()));
		Assert.True(GameController.fingHacker && game.Hacker());
		Assert.False(ES2.Exists(Play.Save + "inventory"));

		game = Play.Load();
		var other = new PhotonMessageInfo(new PhotonPlayer(false, 2));
		PhotonNetwork.otherPlayers = new[] { other.sender };
		// From player 2, sent through Play.Call, the jail message leaves both flags unset; from
		// this player, through Play.Rpc, it disconnects, sets them and saves the inventory.
		Play.Call(Play.Server(game), "RpcJailWillly", other);
		Assert.False(GameController.fingHacker || game.Hacker());
		Assert.Contains("Disconnected", Play.Output(() => Play.Rpc(game, "RpcJailWillly")));
		Assert.True(GameController.fingHacker && game.Hacker());
		Assert.True(ES2.Exists(Play.Save + "inventory"));
		// Jailing online disconnected, which empties the room.
		PhotonNetwork.otherPlayers = new[] { other.sender };
		Play.Call(Play.Server(game), "RpcFreeWillly", other);
		Assert.True(game.Hacker());
		Play.Rpc(game, "RpcFreeWillly");
		Assert.False(GameController.fingHacker || game.Hacker());
	}
}
