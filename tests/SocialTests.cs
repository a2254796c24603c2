/*
 * Checks the social controller against the stubbed sign-in, leaderboards, cloud saves, sharing and
 * web posts, mostly through the lines they print. Pause sends OnApplicationPause by name, as the
 * engine would, and returns the printed output.
 */
using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SocialTests
{
	static string Pause(GameController game, bool pause)
	{
		return Play.Output(() => Play.Call(game.social, "OnApplicationPause", pause));
	}

	[Fact]
	public void GoogleSignIn()
	{
		GameController game = Play.Load();
		// Sign-in succeeds at once here, and signing in records 1 under googleplay.
		PlayerPrefs.SetInt("googleplay", 0);
		Assert.True(game.social.IsLoggedInGoogle());
		game.social.SigninGoogle();
		Assert.Equal(1, PlayerPrefs.GetInt("googleplay"));
	}

	[Fact]
	public void PauseSavesToCloud()
	{
		GameController game = Play.Load();
		// The first resume saves nothing; a pause saves, and so does a resume after a pause. A
		// sync request makes even the first resume save and clears NeedSync; a flagged player or
		// 800 spent without a purchase saves nothing.
		Assert.DoesNotContain("CloudSaved", Pause(game, false));
		Assert.Contains("CloudSaved", Pause(game, true));
		Assert.Contains("CloudSaved", Pause(game, false));

		game = Play.Load();
		game.RequireSync(true);
		Assert.Contains("CloudSaved", Pause(game, false));
		Assert.False(game.NeedSync);
		GameController.fingHacker = true;
		Assert.Equal("", Pause(game, true));
		GameController.fingHacker = false;
		game.goods.Spent(800);
		Assert.Equal("", Pause(game, true));
	}

	[Fact]
	public void LoadFromCloud()
	{
		GameController game = Play.Load();
		game.goods.AddGem(40);
		Pause(game, false);
		Pause(game, true);
		// The cloud holds 40 from the pause and the local balance gains 5: declining keeps 45,
		// accepting loads 40.
		game.goods.AddGem(5);
		game.social.LoadFromCloud();
		game.hud.yesNoPrompt.No();
		Assert.Equal(45, game.goods.Gems);
		game.social.LoadFromCloud();
		game.hud.yesNoPrompt.Yes();
		Assert.Equal("40", game.hud.uiGems.inGameGemCount.text);
	}

	[Fact]
	public void LoadSaveFromUID()
	{
		byte[] save = Encoding.UTF8.GetBytes("gems=12\nconfirmhack=true\ninventory=2\ninventoryQty=3\nstorage=3\nstorageQty=1\n");
		GameController game = Play.Load();
		ISavedGameClient cloud = PlayGamesPlatform.Instance.SavedGame;
		// Writes a save under friend straight into the saved-game client as key=value lines;
		// loading it fills gems, inventory and storage, and its confirmhack entry sets fingHacker.
		cloud.OpenWithAutomaticConflictResolution("friend", DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime,
			(status, meta) => cloud.CommitUpdate(meta, null, save, (s, m) => { }));
		game.social.LoadSaveFromUID("friend");
		Assert.Equal("12", game.hud.uiGems.inGameGemCount.text);
		Assert.Equal((2, 3), (game.hud.inventory.InventorySlotItemId(0), game.hud.inventory.InventorySlotItemQty(0)));
		Assert.Equal(3, game.hud.storage.InventorySlotItemId(0));
		Assert.True(GameController.fingHacker);
	}

	[Fact]
	public void PostFacebook()
	{
		GameController game = Play.Load();
		Button button = game.social.transform.children[0].gameObject.GetComponent<Button>();
		string output = Play.Output(game.social.PostFacebook);
		Assert.Contains("Shared https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier, output);
		Assert.Contains("FBPosted", output);
		Assert.True(button.interactable);
		// With image data the screenshot is posted through WWW; the post to port 9 here is
		// expected to fail, so nothing is shared and the button is enabled again.
		game.screenshot.ImageData = new byte[] { 1 };
		WWW.host = "http://127.0.0.1:9";
		output = Play.Output(game.social.PostFacebook);
		Assert.Contains("ImageUploadFail", output);
		Assert.DoesNotContain("Shared", output);
		Assert.True(button.interactable);
	}

	[Fact]
	public void ScoresAndAchievements()
	{
		GameController game = Play.Load();
		Assert.Contains("Score 300 -> LEADERBOARD_ID_PLACEHOLDER", Play.Output(() => game.social.PostHighScore(300)));
		// 600 is not reported and flags the player instead.
		Assert.DoesNotContain("Score", Play.Output(() => game.social.PostHighScore(600)));
		Assert.True(GameController.fingHacker);
		Assert.Contains("Leaderboard LEADERBOARD_ID_PLACEHOLDER", Play.Output(game.social.GetHighScores));
		Assert.Contains("Achievement first_night 100%", Play.Output(() => game.social.PostAchievement("first_night")));
	}

	[Fact]
	public void Sharing()
	{
		GameController game = Play.Load();
		string output = Play.Output(game.social.ShareOthers);
		// The Android calls print what would be sent, the share intent and starting it; the tweet
		// text is URL-encoded into the link that OpenURL prints.
		Assert.Contains("putExtra(EXTRA_TEXT, Come and survive with me! - https://play.google.com/", output);
		Assert.Contains("currentActivity.startActivity(android.content.Intent)", output);
		Assert.Contains("OpenURL https://twitter.com/intent/tweet?text=Come%20and%20survive%20with%20me%21%20-%20https%3A%2F%2Fplay.google.com", Play.Output(game.social.PostTwitter));
	}
}
