using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Lays out the scene as the start does, in a fresh save folder and with the static state reset.
static class Play
{
	public const string Save = Definitions.m_CharacterSavePath + "&tag=";

	public static GameController Load(Action before = null)
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		GameController.fingHacker = false;
		PhotonNetwork.offlineMode = false;
		PhotonNetwork.otherPlayers = new PhotonPlayer[0];
		before?.Invoke();
		return Program.Load();
	}

	public static ServerController Server(GameController game)
	{
		return game.transform.children[0].gameObject.GetComponent<ServerController>();
	}

	// An RPC arriving here; a handler that asks who sent it is told: this player.
	public static void Rpc(GameController game, string method, params object[] args)
	{
		Server(game).photonView.RPC(method, PhotonNetwork.player, args);
	}

	public static string Output(Action act)
	{
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { act(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	// Calls a method that the engine or the network calls by name.
	public static void Call(object target, string method, params object[] args)
	{
		target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
	}
}
