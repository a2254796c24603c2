// Google Play Games: sign-in and the leaderboard UI are a plain stand-in; saved games are a working
// replacement kept in memory by file name.
using System;
using System.Collections.Generic;
using UnityEngine;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance;
		public ISavedGameClient SavedGame = new SavedGameClient();

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) { Instance ??= new PlayGamesPlatform(); }
		public static void Activate() { }
		public void ShowLeaderboardUI(string leaderboardId) { Debug.Log("Leaderboard " + leaderboardId); }
	}
}

namespace GooglePlayGames.BasicApi
{
	public enum DataSource { ReadCacheOrNetwork }

	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public Builder EnableSavedGames() { return this; }
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum SavedGameRequestStatus { Success }
	public enum ConflictResolutionStrategy { UseLongestPlaytime }

	public interface ISavedGameMetadata
	{
		string Filename { get; }
	}

	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy strategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> callback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate update, byte[] data, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
	}

	class SavedGameMetadata : ISavedGameMetadata
	{
		public string Filename { get; set; }
	}

	public class SavedGameClient : ISavedGameClient
	{
		Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();

		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy strategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			// Answers Success at once for any name, with no sign-in; the plugin answers
			// asynchronously and can report failures.
			callback(SavedGameRequestStatus.Success, new SavedGameMetadata { Filename = filename });
		}

		public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> callback)
		{
			callback(SavedGameRequestStatus.Success, files.GetValueOrDefault(metadata.Filename, new byte[0]));
		}

		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate update, byte[] data, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			// Keeps only the bytes; the played time and description in the update are dropped,
			// though the service stores them.
			files[metadata.Filename] = data;
			callback(SavedGameRequestStatus.Success, metadata);
		}
	}

	public class SavedGameMetadataUpdate
	{
		public class Builder
		{
			public Builder WithUpdatedPlayedTime(TimeSpan playedTime) { return this; }
			public Builder WithUpdatedDescription(string description) { return this; }
			public SavedGameMetadataUpdate Build() { return new SavedGameMetadataUpdate(); }
		}
	}
}
