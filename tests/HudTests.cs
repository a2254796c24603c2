/*
 * Drives the HUD of a freshly loaded game and checks which panels are active, the menu box
 * colours, the texts and the pooled player indicators. Remote builds another player with an avatar
 * and a race property, and Under reads one component from each direct child of a transform, in
 * child order, with null where a child lacks it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests
{
	static PhotonPlayer Remote(int id, int race)
	{
		var player = new PhotonPlayer(false, id) { TagObject = new GameObject("Avatar", typeof(PlayerController)).GetComponent<PlayerController>() };
		player.customProperties["race"] = race;
		return player;
	}

	static T[] Under<T>(Transform parent)
	{
		return parent.children.Select(t => t.gameObject.GetComponent<T>()).ToArray();
	}

	[Fact]
	public void StartState()
	{
		// Camera.main is one shared static object, so the aspect is set before the scene is laid
		// out and put back to 16/9 in finally for the tests that follow.
		Camera.main.aspect = 4f / 3f;
		HudController hud;
		try { hud = Play.Load().hud; }
		finally { Camera.main.aspect = 16f / 9f; }
		Assert.True(hud.menu.gameObject.activeSelf && hud.gameUI.activeSelf);
		Assert.All(new[] { hud.gameHUD, hud.inventoryHUD, hud.loading, hud.transition.gameObject, hud.teleport.gameObject, hud.shop.mainContainer,
			hud.conversation.gameObject, hud.freeSpinButton, hud.disconnectButton, hud.adForGemButton }, o => Assert.False(o.activeSelf));
		Vector2 resolution = hud.GetComponent<CanvasScaler>().referenceResolution;
		Assert.Equal((800f, 670f), (resolution.x, resolution.y));
	}

	[Fact]
	public void InventoryToggles()
	{
		HudController hud = Play.Load().hud;
		hud.ShowInventory(true);
		Assert.True(hud.inventoryHUD.activeSelf && hud.charInfo.gameObject.activeSelf && hud.itemInfo.gameObject.activeSelf);
		Assert.False(hud.gameHUD.activeSelf || hud.chat.actions.activeSelf);
		// Green marks the selected menu box: box 0 goes with the character page and box 1 with
		// combine, as the later tests show too.
		Assert.Equal(Color.green, hud.inventoryMenuBoxes[0].color);
		// A second call with the same argument closes the inventory again and brings back the game
		// HUD and the chat actions.
		hud.ShowInventory(true);
		Assert.False(hud.inventoryHUD.activeSelf || hud.itemInfo.gameObject.activeSelf);
		Assert.True(hud.gameHUD.activeSelf && hud.chat.actions.activeSelf);
	}

	[Fact]
	public void PanelsOpenInsideTheInventory()
	{
		HudController hud = Play.Load().hud;
		hud.ShowSell();
		Assert.True(hud.inventoryHUD.activeSelf && hud.sellScreen.gameObject.activeSelf);
		Assert.False(hud.charInfo.gameObject.activeSelf || hud.menuItems.activeSelf);
		hud.ShowInventory(false);
		hud.ShowStorage();
		Assert.True(hud.inventoryHUD.activeSelf && hud.storage.gameObject.activeSelf);
		Assert.False(hud.charInfo.gameObject.activeSelf || hud.menuItems.activeSelf || hud.sellScreen.gameObject.activeSelf);
		hud.ShowInventory(false);
		hud.ShowShop(new[] { GameController.instance.itemList.Item(1) });
		Assert.True(hud.inventoryHUD.activeSelf && hud.shop.mainContainer.activeSelf);
	}

	[Fact]
	public void PanelsSwitch()
	{
		HudController hud = Play.Load().hud;
		hud.ShowCrafting();
		Assert.True(hud.crafting.gameObject.activeSelf);
		Assert.False(hud.charInfo.gameObject.activeSelf || hud.menuItems.activeSelf);
		hud.ShowCombine();
		Assert.True(hud.combine.gameObject.activeSelf && hud.menuItems.activeSelf);
		Assert.False(hud.crafting.gameObject.activeSelf);
		Assert.Equal(new[] { Color.white, Color.green }, hud.inventoryMenuBoxes.Select(b => b.color));
		// Opening a combine book shows the recipe list titled with the tier's name; the workbench
		// later hides that list.
		hud.ShowComboBook(new CombineTier { name = "Iron" });
		Assert.True(hud.combine.recipeList.activeSelf);
		Assert.Equal("Iron", hud.combine.recipeTitle.text);
		hud.ShowCharacterInfo();
		Assert.True(hud.charInfo.gameObject.activeSelf);
		Assert.False(hud.combine.gameObject.activeSelf);
		Assert.Equal(Color.green, hud.inventoryMenuBoxes[0].color);
		hud.ShowWorkBenchCrafting(new CraftingRecipeList { name = "Anvil" });
		Assert.True(hud.inventoryHUD.activeSelf && hud.workbench.gameObject.activeSelf);
		Assert.False(hud.charInfo.gameObject.activeSelf || hud.combine.recipeList.activeSelf);
		Assert.Equal("Anvil", hud.workbench.title.text);
	}

	[Fact]
	public void Overlays()
	{
		HudController hud = Play.Load().hud;
		hud.ShowOptions();
		hud.ShowFreeGiftSpin();
		Assert.True(hud.options.gameObject.activeSelf && hud.giftSpinner.gameObject.activeSelf);
		hud.ShowQuit();
		Assert.True(hud.quitPrompt.gameObject.activeSelf);
		hud.ShowQuit();
		Assert.False(hud.quitPrompt.gameObject.activeSelf);
		hud.ToggleIAP();
		Assert.True(hud.uiIap.gameObject.activeSelf && hud.uiIap.gemPacks.activeSelf && hud.uiIap.otherPacks.activeSelf);
		hud.ShowGemIAPOnly();
		Assert.True(hud.uiIap.gemPacks.activeSelf);
		Assert.False(hud.uiIap.otherPacks.activeSelf);
		hud.ShowDisconnectButton(true);
		Assert.True(hud.disconnectButton.activeSelf);
		hud.ShowDisconnectButton(false);
		Assert.False(hud.disconnectButton.activeSelf);
	}

	[Fact]
	public void GameAndMenu()
	{
		HudController hud = Play.Load().hud;
		hud.StartGame();
		Assert.True(hud.gameHUD.activeSelf);
		Assert.False(hud.menu.gameObject.activeSelf);
		// The text puts score and zone on two lines; called with false, the screen is hidden
		// again.
		hud.ShowGameover(true, 1, 250, true);
		Assert.True(hud.gameover.gameObject.activeSelf);
		Assert.Equal("Score 250\nZone 1 (survival)", hud.gameover.text.text);
		hud.ShowGameover(false, 1);
		Assert.False(hud.gameover.gameObject.activeSelf);
		hud.playerIndicator.Add(Remote(2, 0));
		// ReturnToMenu also clears the indicator added just before, so its pooled slot is no
		// longer active.
		hud.ReturnToMenu();
		Assert.True(hud.menu.gameObject.activeSelf && hud.menu.mainPage.activeSelf);
		Assert.False(hud.gameHUD.activeSelf || Under<PlayerIndicator>(hud.playerIndicator.myTransform)[0].IsActive);
		bool called = false;
		// The callback sees the fade overlay shown and fully opaque, and by the time Transition
		// returns it has run and the overlay is hidden.
		hud.Transition(() => called = hud.transition.gameObject.activeSelf && hud.transition.color.a == 1);
		Assert.True(called);
		Assert.False(hud.transition.gameObject.activeSelf);
	}

	[Fact]
	public void LeaveGame()
	{
		GameController game = Play.Load();
		PhotonNetwork.offlineMode = true;
		game.map.myCurrentZone = 1;
		game.map.zones[1].seed = 42;
		game.hud.StartGame();
		game.hud.LeaveGame();
		Assert.Equal("Leave Game?", game.hud.yesNoPrompt.text.text);
		// No leaves no trace: no sync request, no inventory file, menu still hidden. Yes
		// disconnects, saves the current zone's seed 42 under zone1, asks for a sync, saves the
		// inventory and shows the menu.
		game.hud.yesNoPrompt.No();
		Assert.False(game.NeedSync || ES2.Exists(Play.Save + "inventory") || game.hud.menu.gameObject.activeSelf);
		game.hud.LeaveGame();
		Assert.Contains("Disconnected", Play.Output(game.hud.yesNoPrompt.Yes));
		Assert.Equal(42, ES2.Load<int>(Play.Save + "zone1"));
		Assert.True(game.NeedSync && ES2.Exists(Play.Save + "inventory") && game.hud.menu.gameObject.activeSelf);
		Assert.False(game.hud.yesNoPrompt.gameObject.activeSelf);
	}

	[Fact]
	public void Shop()
	{
		GameController game = Play.Load();
		ShopController shop = game.hud.shop;
		game.hud.ShowShop(new[] { game.itemList.Item(1), game.itemList.Item(2) });
		// The second Show reuses the slots made for two items: slot 0 now shows item 3 and slot 1
		// is hidden.
		shop.Show(new[] { game.itemList.Item(3) });
		UI_ShopSellItem[] slots = Under<UI_ShopSellItem>(shop.list);
		Assert.Equal("Health Potion 10", slots[0].label.text);
		Assert.False(slots[1].gameObject.activeSelf);
		slots[0].Click();
		Assert.True(shop.buyButton.activeSelf);
		Assert.Equal(Color.green, slots[0].box.color);
		// With no gems the buy opens the gem store and adds nothing; with 15 gems the potion at 10
		// is bought, leaving 5, and lands in inventory slot 0.
		shop.DoBuy();
		Assert.True(game.hud.uiIap.gameObject.activeSelf);
		Assert.Equal(0, game.hud.inventory.InventorySlotItemQty(0));
		game.goods.AddGem(15);
		shop.DoBuy();
		Assert.Equal(5, game.goods.Gems);
		Assert.Equal((3, 1), (game.hud.inventory.InventorySlotItemId(0), game.hud.inventory.InventorySlotItemQty(0)));
		// Hiding also clears the selection colour of the chosen slot.
		shop.Hide();
		Assert.False(shop.mainContainer.activeSelf || shop.buyButton.activeSelf);
		Assert.Equal(Color.white, slots[0].box.color);
	}

	[Fact]
	public void Indicators()
	{
		PlayerIndicatorController indicators = Play.Load().hud.playerIndicator;
		PhotonPlayer two = Remote(2, 1);
		indicators.Add(two);
		indicators.Add(Remote(3, 0));
		PlayerIndicator[] shown = Under<PlayerIndicator>(indicators.myTransform);
		// Loaded sprites are named by their path, so these names give the race sprite each
		// indicator took, in the order the players were added.
		Assert.Equal(new[] { "Race1", "Race0" }, shown.Select(i => i.image.sprite.name));
		Assert.True(shown.All(i => i.IsActive));
		indicators.Remove(two);
		Assert.False(shown[0].IsActive);
		// Removing player 2 frees slot 0, and the next Add reuses it for player 4 instead of
		// making a new slot.
		indicators.Add(Remote(4, 0));
		Assert.True(shown[0].IsActive && shown[0].photonPlayer.ID == 4);
		indicators.Reset();
		Assert.DoesNotContain(shown, i => i.IsActive);
		indicators.Hide();
		Assert.False(indicators.mainContainer.activeSelf);
		indicators.Show();
		Assert.True(indicators.mainContainer.activeSelf);
	}
}
