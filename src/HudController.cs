/*
 * Holds references to the HUD panels and switches between the main menu, the in-game HUD and the
 * inventory screen with its side panels. Awake sets the starting visibility. ShowInventory hides
 * every side panel and toggles between the game HUD and the inventory, so the other Show methods
 * call it first and then open their own panel. Transition covers the screen with a fading image
 * while a callback runs. LeaveGame asks for confirmation and then goes through ToMenu, which
 * saves, disconnects and returns to the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HudController : MonoBehaviour
{
	public InventoryManager inventory;
	public UI_Bar stamina;
	public UI_Bar hp;
	public UI_Bar mp;
	public UI_Menu menu;
    public GameObject gameUI;

	public UI_CharacterCreate characterCreate;

	public UI_YesNoPrompt yesNoPrompt;

	public GameObject gameHUD;
	public GameObject inventoryHUD;
	public CraftingManager crafting;
	public UI_YesNoPrompt quitPrompt;
	public UI_Message message;
	public UI_CharacterInfo charInfo;
	public UI_Gameover gameover;
	public Image flash;
	public UI_Clock clock;
	public GameObject loading;

    public GameObject menuItems;

	public Image transition;

	public Storage storage;
	public CombineController combine;
	public UI_Status status;
	public UI_Teleporting teleport;
	public UI_SellScreen sellScreen;
    public ShopController shop;
	public UI_Conversation conversation;
	public UI_ItemInfo itemInfo;
    public UI_ItemInfo craftInfo;
	public UI_Gems uiGems;
	public UI_IAP uiIap;
	public UI_Chat chat;
	public UI_GiftSpinner giftSpinner;
	public GameObject freeSpinButton;
	public UI_Options options;
	public GameObject disconnectButton;
	public UI_DeathCountDown deathCountDown;
    public WorkBenchCraftingManager workbench;
	public ActionButton attackButton;
    public RectTransform canvasRect;
    public PlayerIndicatorController playerIndicator;
    public SalePromo salePromo;
    public GameObject suicideButton;
    public GameObject adForGemButton;
    public UI_PlayerList playerList;
    public GameObject playerListButton;
	/// <summary>
	/// UpdateBoxColor indexes entries 0 and 1, so this array needs at least two elements.
	/// </summary>
	public Image[] inventoryMenuBoxes;
    public UI_Trade trade;

	// Use this for initialization
	void Awake () 
	{
		//iPad fix
		if( Camera.main.aspect < 1.4f && Camera.main.aspect > 1.3f )
		{
			// Only aspect ratios strictly between 1.3 and 1.4, such as 4:3 at about 1.333, get
			// this reference resolution; all others keep the value set on the CanvasScaler.
			GetComponent<CanvasScaler>().referenceResolution = new Vector2( 800, 670 );
		}
		// Starting state: the menu and the game UI root are shown, while the game HUD, inventory,
		// loading screen, transition image and optional buttons stay hidden until StartGame or
		// later calls enable them.
		menu.gameObject.SetActive( true );
        gameUI.SetActive(true);
		gameHUD.SetActive( false );
		inventoryHUD.SetActive( false );
		loading.SetActive( false );
		transition.gameObject.SetActive( false );
		teleport.Hide( false );
        shop.Hide();
		conversation.Hide();
		freeSpinButton.SetActive( false );
		disconnectButton.SetActive( false );
		adForGemButton.SetActive( false );
	}

    public void ShowInventory( bool show )
	{
		GameController.instance.sound.PlayClick();
		GameController.instance.player.StopMoving();

		// Runs on both open and close: the side panels are hidden, character info is shown and box
		// 0 is highlighted, so the inventory always opens on character info.
		UpdateBoxColor( 0 );
		sellScreen.Hide();
		storage.Hide();
		crafting.Hide();
		charInfo.Show();
		combine.Hide();

		shop.Hide();

        combine.HideRecipeList();

		workbench.Hide();

		// The branch depends on whether the inventory is active, so each call flips between the
		// game HUD and the inventory.
		if( inventoryHUD.activeInHierarchy )
		{			
			gameHUD.SetActive( true );
			inventoryHUD.SetActive( false );
			inventory.Close();
			chat.HideActions( false );
		}
		else
		{
            menuItems.SetActive(true);
            gameHUD.SetActive( false );
			inventoryHUD.SetActive( true );
			chat.HideActions( true );
		}
	}
	/// <summary>
	/// Opens the inventory through ShowInventory and then replaces character info with the sell
	/// screen. ShowShop, ShowStorage and ShowWorkBenchCrafting use the same pattern.
	/// </summary>
	public void ShowSell()
	{
		ShowInventory( true );
		charInfo.Hide();
		sellScreen.Show();
        menuItems.SetActive(false);
	}
    public void ShowShop(ItemAsset[] items)
    {
        ShowInventory(true);
        shop.Show(items);
    }
	public void ShowStorage()
	{
		ShowInventory( true );
        menuItems.SetActive(false);
		charInfo.Hide();
		storage.Show();
	}


	/// <summary>
	/// Colours the selected box green and the other white. For example, selected 1 leaves box 0
	/// white and makes box 1 green. Only indices 0 and 1 are touched.
	/// </summary>
	void UpdateBoxColor( int selected )
	{
		for( int i=0; i<2; i++ )
		{
			if( selected == i )
			{
				inventoryMenuBoxes[i].color = Color.green;
			}
			else
			{
				inventoryMenuBoxes[i].color = Color.white;
			}
		}



	}

	public void ShowCharacterInfo()
	{
		GameController.instance.sound.PlayClick();
		crafting.Hide();
		storage.Hide();
		combine.Hide();
        menuItems.SetActive(true);
        sellScreen.Hide();
		charInfo.Show();
		UpdateBoxColor( 0 );
	}
	/// <summary>
	/// Leaves the box colours unchanged, so whichever box was last highlighted stays green.
	/// </summary>
	public void ShowCrafting()
	{
		GameController.instance.sound.PlayClick();
		charInfo.Hide();
		storage.Hide();
		combine.Hide();
        menuItems.SetActive(false);
        sellScreen.Hide();
		crafting.Show();
	}
	public void ShowCombine()
	{
		GameController.instance.sound.PlayClick();
		crafting.Hide();
		charInfo.Hide();
		storage.Hide();
        menuItems.SetActive(true);
        sellScreen.Hide();
		combine.Show();
		UpdateBoxColor( 1 );

	}
	public void ShowOptions()
	{
		GameController.instance.sound.PlayClick();
		options.Open( 0.05f );
	}
    public void ShowWorkBenchCrafting( CraftingRecipeList list )
    {
		GameController.instance.hud.ShowInventory( true );
        GameController.instance.sound.PlayClick();
        menuItems.SetActive(false);
        charInfo.Hide();
        workbench.Show( list );
    }


	public void StartGame()
	{
		gameHUD.SetActive( true );
		menu.gameObject.SetActive( false );
	}

	/// <summary>
	/// When show is false, the zone, score and survival arguments are ignored.
	/// </summary>
	public void ShowGameover( bool show, int zone, int score = 0, bool survival = false)
	{
		if( show )
		{
			gameover.Show( score, zone, survival );
		}
		else
		{
			gameover.Hide();
		}
	}

	public void ShowComboBook( CombineTier tier )
	{
		combine.ShowRecipeList( tier );
	}

	public void ShowQuit()
	{
		GameController.instance.sound.PlayClick();

		// Toggles the prompt based on whether it is currently active.
		if( quitPrompt.gameObject.activeInHierarchy )
		{
			quitPrompt.Close( 0.05f );
		}
		else
		{
			quitPrompt.Open( 0.05f );
		}
	}

	/// <summary>
	/// Hides the gameover screen and the HUD, brings the main menu back, and only then resets
	/// GameController.
	/// </summary>
	public void ReturnToMenu()
	{
		gameover.Hide();
        gameHUD.SetActive(false);

		menu.gameObject.SetActive( true );
		
		menu.MainMenu();
		GameController.instance.Reset();
	}

	/// <summary>
	/// Fades the image to opaque over 0.35 s and runs the callback while the screen is covered. It
	/// then fades back to clear over another 0.35 s and deactivates the image.
	/// </summary>
	public void Transition( System.Action callback )
	{
		transition.gameObject.SetActive( true );
		transition.DOFade( 1, 0.35f ).OnComplete (() =>
		{
			callback();
			transition.DOFade( 0, 0.35f ).OnComplete (() =>
			{
				DisableTransition();
			});


		});
	}



	void DisableTransition()
	{
		transition.gameObject.SetActive( false );
	}


	public void ToggleIAP()
	{
		uiIap.Show();
	}
	public void ShowGemIAPOnly()
	{
		uiIap.Show();
		// GemsOnly is called after Show, which opens the panel first.
		uiIap.GemsOnly();
	}

	public void ShowFreeGiftSpin()
	{
		GameController.instance.sound.PlayClick();
		giftSpinner.ShowDefaultSpin();
	}

	public void ShowDisconnectButton( bool show )
	{
		disconnectButton.SetActive( show );
	}

	public void LeaveGame()
	{				
		// Only Yes has a handler; No passes null and just closes the prompt.
		yesNoPrompt.ShowPrompt(GameController.instance.lang.Translate("Leave Game?"), ToMenu,GameController.instance.lang.Translate("Yes"), null, GameController.instance.lang.Translate("No"));
	}

	void ToMenu()
	{
        // An offline survival zone is saved first. Then the game is saved, the network is
        // disconnected with a sync, and the menu is shown.
        if (PhotonNetwork.offlineMode && GameController.instance.map.InSurvivalZone)
        {
            GameController.instance.map.CurrentZone.Save();
        }
		MyAnalytics.LogClick("Leave Game","Click");
		GameController.instance.Save();
		GameController.instance.networkManager.DisconnectAndSync();
		ReturnToMenu();
	}
}
