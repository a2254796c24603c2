/*
 * Holds the static instance other scripts use and forwards save, reset and start calls to the HUD
 * parts. It keeps flags and a creation time as ES2 tags of the character file.
 */
using System;
using UnityEngine;

public class GameController : MonoBehaviour
{
	public static GameController instance;
	public static bool fingHacker;
	public string uid;

	public HudController hud;
	public SoundController sound;
	public PlayerController player;
	public MapController map;
	public TownController town;
	public TimeController time;
	public SocialController social;
	public GoodsController goods;
	public ItemList itemList;
	public NetworkManager networkManager;
	public Screenshot screenshot;
	public Language lang;

	void Awake()
	{
		// instance is null until this Awake runs, so another component's Awake that reads it
		// depends on call order.
		instance = this;
		uid = SystemInfo.deviceUniqueIdentifier;
	}

	public void Save()
	{
		hud.inventory.Save();
		hud.storage.Save();
	}

	public void Reset()
	{
		hud.playerIndicator.Reset();
	}

	public void StartGame()
	{
		hud.StartGame();
	}

	public void Hack()
	{
		goods.ManWTF();
	}

	public bool Hacker()
	{
		return ES2.Exists(Definitions.m_CharacterSavePath + "&tag=confirmhack");
	}

	public bool FukNut
	{
		get { return ES2.Exists(Definitions.m_CharacterSavePath + "&tag=fuknut"); }
	}

	public bool NeedSync { get; private set; }

	public void RequireSync(bool sync)
	{
		NeedSync = sync;
	}

	public void FreeWilly()
	{
		fingHacker = false;
		ES2.Delete(Definitions.m_CharacterSavePath + "&tag=confirmhack");
	}

	public double HowOldAreYou()
	{
		if (!ES2.Exists(Definitions.m_CharacterSavePath + "&tag=created"))
		{
			ES2.Save(DateTime.Now.Ticks, Definitions.m_CharacterSavePath + "&tag=created");
		}
		// The first call stores the current ticks, so it returns about 0. A save created 36 hours
		// earlier gives 1.5.
		return (DateTime.Now - new DateTime(ES2.Load<long>(Definitions.m_CharacterSavePath + "&tag=created"))).TotalDays;
	}
}
