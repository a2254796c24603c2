/*
 * Connects the game to Google Play Games for sign-in, leaderboard, achievements and cloud saves,
 * and to Facebook and other sharing. The cloud-save file is named by the player's uid. Opening
 * that file stores its metadata in CloudSavedGameMetaData, and SaveToCloud commits only once that
 * metadata exists. After each commit, OnSavedGameWritten reopens the file to refresh the metadata.
 * Loading writes the downloaded bytes over the local ES2 save and reloads inventory, equipment,
 * storage and goods. App pause and resume drive the syncing. Sharing goes to Facebook with or
 * without an uploaded screenshot, to Twitter through a web intent, or through an Android send
 * intent.
 */
using UnityEngine;
using System.Collections;
using Facebook.Unity;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using GooglePlayGames;
using System;
using UnityEngine.UI;

public class SocialController : MonoBehaviour
{
	const string scoreBoardId = "LEADERBOARD_ID_PLACEHOLDER";
	public Texture2D saveImage;
	/// <summary>
	/// Replaced in Start by GameController.instance.uid, so cloud-save calls made before Start
	/// would use this default name.
	/// </summary>
	private string filenameTest = "cloudsavetest";
	private const string filename  = "cloudsave";
	[SerializeField] private Button fbShareButton;
	private string subject = "Pixel Survival Game 2";
	private string shareLink;
	bool load=false;
	bool save=false;
	ISavedGameMetadata savedGame;
	string body;
	/// <summary>
	/// Prevents overlapping commits; SaveToCloud sets it and OnSavedGameWritten clears it whether
	/// or not the write succeeded.
	/// </summary>
	bool syncing;
	/// <summary>
	/// Null until an open succeeds; while it is null, SaveToCloud and LoadGameData do nothing.
	/// </summary>
	ISavedGameMetadata CloudSavedGameMetaData;
	
	
	void Awake(){
		// Google Play setup runs before Facebook; FB.Init is called only when the SDK is not yet
		// initialized.
		StartGoogle ();
		if(!FB.IsInitialized) {
			// Initialize the Facebook SDK
			FB.Init(InitCallback, OnHideUnity, null);
		} else {
			// Already initialized, signal an app activation App Event
			FB.ActivateApp();
		}
	}
	
	void Start(){
		body = " - " + "https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier;
		filenameTest = GameController.instance.uid;
	}

	void StartGoogle(){
		var config = new PlayGamesClientConfiguration.Builder()
			.EnableSavedGames()
				.Build();
		
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.Activate();
		
		shareLink = "https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier;

		Social.localUser.Authenticate((bool success) => {
			if (success) {
				
			} else {

			}
		});
	}
	

	/// <summary>
	/// On pause, a signed-in user saves. On resume without metadata, a pending sync clears the flag
	/// and opens the file then saves, and otherwise the file is only opened to fetch metadata. On
	/// resume with metadata, it saves.
	/// </summary>
	void OnApplicationPause(bool pause){
		if (pause) {
			if(Social.localUser.authenticated){
				SaveToCloud();
			}
		} else {
			if(CloudSavedGameMetaData == null){
				if(GameController.instance.NeedSync){
					GameController.instance.RequireSync(false);
					if(Social.localUser.authenticated){
						LoadAndSaveToCloud();
					}
				}else{
					if(Social.localUser.authenticated){
						LoadSaveMetaData();
					}
				}
			}else{
				if(Social.localUser.authenticated){
					SaveToCloud();
				}
			}
		}
	}

	public void LoadSaveFromUID(string uid){
		if(Social.localUser.authenticated){
			ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
			// Opens the save named by the given uid, resolving conflicts by keeping the copy with
			// the longest playtime.
			savedGameClient.OpenWithAutomaticConflictResolution( uid, DataSource.ReadCacheOrNetwork, 
			                                                          ConflictResolutionStrategy.UseLongestPlaytime, 
			                                                          LoadSaveMetaDataUIDCallback);
		}
	}
	
	private void LoadSaveMetaDataUIDCallback(SavedGameRequestStatus status, ISavedGameMetadata game){
		if ( status == SavedGameRequestStatus.Success ) {
			LoadGameUIDData (game);
		} else {
		
		}
	}
	
	void LoadGameUIDData (ISavedGameMetadata meta) {
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
		savedGameClient.ReadBinaryData ( meta, OnSavedGameDataUIDRead );
	}
	
	void OnSavedGameDataUIDRead (SavedGameRequestStatus status, byte[] data){
		if ( status == SavedGameRequestStatus.Success ) {
			ES2.SaveRaw(data, Definitions.m_CharacterSavePath);
			// A save carrying the confirmhack tag sets GameController.fingHacker, which makes
			// every later SaveToCloud return early.
			if (ES2.Exists(Definitions.m_CharacterSavePath + "&tag=confirmhack")) {
				GameController.fingHacker = true;
			}
			// Reload happens only after the bytes are written, so each component reads the new
			// save.
			GameController.instance.hud.inventory.Load ();
			GameController.instance.hud.inventory.LoadEquipment ();
			GameController.instance.hud.storage.Load ();
			GameController.instance.goods.RefreshFromSave ();
		}
	}
	
	void LoadSaveMetaData(){
		if(Social.localUser.authenticated){
			ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
			savedGameClient.OpenWithAutomaticConflictResolution( filenameTest, DataSource.ReadCacheOrNetwork, 
			                                                    ConflictResolutionStrategy.UseLongestPlaytime, 
			                                                    LoadSaveMetaDataCallback);
		}
	}
	
	private void LoadSaveMetaDataCallback(SavedGameRequestStatus status, ISavedGameMetadata game){
		if ( status == SavedGameRequestStatus.Success ) {
			CloudSavedGameMetaData = game;
		} else {
			CloudSavedGameMetaData = null;
		}
	}

	void LoadAndSaveToCloud(){
		if(Social.localUser.authenticated){
			ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
			savedGameClient.OpenWithAutomaticConflictResolution( filenameTest, DataSource.ReadCacheOrNetwork, 
			                                                    ConflictResolutionStrategy.UseLongestPlaytime, 
			                                                    LoadAndSaveToCloudCallback);
		}
	}
	
	private void LoadAndSaveToCloudCallback(SavedGameRequestStatus status, ISavedGameMetadata game){
		if ( status == SavedGameRequestStatus.Success ) {
			CloudSavedGameMetaData = game;
			SaveToCloud();
		} else {
			CloudSavedGameMetaData = null;
		}
	}
	
	public void SaveToCloud(){
		if(!Social.localUser.authenticated)
			return;
		// When any of these flags is set, nothing is written to the cloud.
		if (GameController.fingHacker || GameController.instance.FukNut || GameController.instance.Hacker())
			return;
		if (CloudSavedGameMetaData != null && !syncing) {
			syncing = true;
			ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
			SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
			builder = builder
					.WithUpdatedPlayedTime(TimeSpan.FromSeconds (1))
					.WithUpdatedDescription("Saved game at " + DateTime.Now);
			SavedGameMetadataUpdate updatedMetadata = builder.Build();
			// The commit uploads the raw bytes of the local character save as they are on disk.
			byte[] savedData = ES2.LoadRaw(Definitions.m_CharacterSavePath);
			savedGameClient.CommitUpdate(CloudSavedGameMetaData, updatedMetadata, savedData, OnSavedGameWritten);
		}
	}
	
	public void OnSavedGameWritten (SavedGameRequestStatus status, ISavedGameMetadata game){
		syncing = false;
		if ( status == SavedGameRequestStatus.Success ) {
			MyAnalytics.LogClick("CloudSaved", "Cloud");
		}else{
			MyAnalytics.LogClick("CloudSavedFail", "Cloud");
		}
		
		// Reopens the file so the metadata is fresh for the next commit; if that open fails, the
		// metadata becomes null and saving stops until another open succeeds.
		LoadSaveMetaData();
	}
	
	public void LoadFromCloud(){
		// LoadGameData runs only if the player confirms the prompt.
		GameController.instance.hud.yesNoPrompt.ShowPrompt(Definitions.kConfirmLoadText, LoadGameData, 
		                                                   GameController.instance.lang.Translate(Definitions.kLoad), null,  
		                                                   GameController.instance.lang.Translate(Definitions.kCancel));
	}
	
	void LoadGameData ()
	{
		if (CloudSavedGameMetaData == null)
			return;
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
		savedGameClient.ReadBinaryData ( CloudSavedGameMetaData, OnSavedGameDataRead );
	}
	
	public void OnSavedGameDataRead (SavedGameRequestStatus status, byte[] data)
	{
		// Uses the same handling as a load by uid, including the confirmhack check and the reload
		// order.
		OnSavedGameDataUIDRead (status, data);
	}
	
	private void InitCallback ()
	{
		if (FB.IsInitialized) {
			// Signal an app activation App Event
			FB.ActivateApp();
		} else {
			MyAnalytics.LogFail("failed to init fb", "Fail");
		}
	}
	
	private void OnHideUnity (bool isGameShown)
	{
		// Stops game time while the Facebook UI hides the game and restores normal speed when it
		// is shown again.
		if (!isGameShown) {
			// Pause the game - we will need to hide
			Time.timeScale = 0;
		} else {
			// Resume the game - we're getting focus again
			Time.timeScale = 1;
		}
	}
	
	public void PostFacebook(){
		MyAnalytics.LogClick("PostFB", "Click");
		GameController.instance.sound.PlayClick();
		if (fbShareButton != null) {
			fbShareButton.interactable = false;
		}
		
		// The share button stays disabled until UploadCallBack runs or the upload fails.
		if (GameController.instance.screenshot.ImageData != null) {
			StartCoroutine(UploadAndShareIt());
		} else {
			PostFacebookWithoutImage();
		}
	}
	
	public void PostFacebookWithoutImage(){
		MyAnalytics.LogClick("PostFBWOImage", "Click");
		GameController.instance.sound.PlayClick();
		FB.ShareLink (new Uri(shareLink),
		              subject, 
		              "Super multiplayer survival fun!", 
		              new Uri("http://www.talvoria.com/app/images/ps2.png"), UploadCallBack);
	}
	
	IEnumerator UploadAndShareIt()
	{
		// The name combines a timestamp with the device id, and the same name forms the image URL
		// shared afterwards.
		string fileName = "survive" + DateTime.Now.ToString("yyyyMMddHHmmssffff") + "_" + SystemInfo.deviceUniqueIdentifier +".png";
		string uploadURL = "http://www.talvoria.com/2048/upload.php";
		
		
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddBinaryData("image", GameController.instance.screenshot.ImageData, fileName);
		
		WWW upload = new WWW(uploadURL,wwwForm);
		yield return upload;                       
		if(upload.error == null)
		{       
			FB.ShareLink (new Uri(shareLink),
			              "Pixel Survival Game 2", 
			              "The Sequel to the amazingly fun Pixel Survival Game!",
			              new Uri("http://www.talvoria.com/2048/2048images/" + fileName), 
			              UploadCallBack);
		} 
		else 
		{
			if (fbShareButton != null) {
				fbShareButton.interactable = true;
			}

			MyAnalytics.LogClick("ImageUploadFail", "Click");
		}
		// The request is disposed on both the success path and the failure path.
		upload.Dispose();
	}
	
	void UploadCallBack (IShareResult result){
		// Cancelled or errored shares are logged as failures; both remaining branches log the same
		// success.
		if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
		{
			MyAnalytics.LogFail("FB Fail", "Fail");
		}
		else if (!String.IsNullOrEmpty(result.PostId))
		{
			MyAnalytics.LogSuccess("FBPosted");
		}
		else
		{
			MyAnalytics.LogSuccess("FBPosted");
		}

		if (fbShareButton != null) {
			fbShareButton.interactable = true;
		}
	}
	
	public void PostTwitter(){
		MyAnalytics.LogClick("PostTwitter", "Click");
		GameController.instance.sound.PlayClick();
		// Translated share text plus the store-link body, escaped to fit in the query string.
		Application.OpenURL("https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString(GameController.instance.lang.Translate(Definitions.kShareTextText) + body));
	}
	
	public void PostHighScore(int score){
		// Scores above 500 are never reported and call Hack instead: 501 triggers Hack, while 500
		// is reported if the user is signed in.
		if (score > 500) {
			GameController.instance.Hack();
			return;
		}
		if (Social.localUser.authenticated) {
			Social.ReportScore (score, scoreBoardId, (bool success) => {

			});
		}
	}

	public void PostAchievement(string id){
		if (Social.localUser.authenticated) {
			Social.ReportProgress (id, 100f, null);
		}
	}
	
	public bool IsLoggedInGoogle(){
		return Social.localUser.authenticated;
	}
	
	public void SigninGoogle(){
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				// The preference is set only on success; a failed sign-in leaves it unchanged.
				PlayerPrefs.SetInt("googleplay", 1);
			}
		});
	}
	
	public void GetHighScores(){
		MyAnalytics.LogClick("Scores", "Click");
		GameController.instance.sound.PlayClick();
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				PlayerPrefs.SetInt("googleplay", 1);
				// The leaderboard opens only after a successful authentication.
				PlayGamesPlatform.Instance.ShowLeaderboardUI(scoreBoardId);
			}
		});
	}
	
	public void ShareOthers(){
		MyAnalytics.LogClick("ShareByMsg", "Click");
		// Builds an Android ACTION_SEND plain-text intent with subject and share text, then starts
		// it from the current Unity activity.
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), GameController.instance.lang.Translate(Definitions.kShareTextText) + body);
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", intentObject);
	}

}
