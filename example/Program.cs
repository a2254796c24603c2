/*
 * Builds the game's object tree and then serves as a text console. Load creates the root with
 * GameController and a Server child and runs Scene.Fill on it. It then sets the arrays, prefabs
 * and hidden panels, and only after that broadcasts Awake and then Start. Main reads one command a
 * line until input ends. Call walks the dotted path by reflection, and Convert turns each text
 * argument into the target type. Results print, with arrays comma-joined, and an exception's
 * message prints in place of a result.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// The engine's part: lays out the scene, runs Awake and Start, then takes one call a line, as a
// button would make it: "Type.member[.member...] [args...]".
public static class Program
{
	const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

	public static GameController Load()
	{
		var root = new GameObject("GameController", typeof(GameController));
		// ServerController shares an object with a PhotonView because PhotonView.Run only searches
		// its own GameObject's components for RPC handlers.
		new GameObject("Server", typeof(PhotonView), typeof(ServerController)).transform.SetParent(root.transform);
		Scene.Fill(root);
		GameController game = root.GetComponent<GameController>();
		HudController hud = game.hud;

		// What the scene file holds beside the wired fields: arrays, prefabs, assets and start states.
		hud.gameObject.AddComponent<CanvasScaler>();
		hud.inventoryMenuBoxes = new Image[2];
		hud.characterCreate.races = new RaceAsset[2];
		game.map.zones = new Zone[2];
		game.town.teleporters = new Teleporter[2];
		for (int i = 0; i < 2; i++)
		{
			hud.inventoryMenuBoxes[i] = new GameObject("Box" + i, typeof(Image)).GetComponent<Image>();
			hud.characterCreate.races[i] = new RaceAsset { name = "Race" + i, sprite = new Sprite { name = "Race" + i } };
			// Zone 1 is the survival zone. Each ZoneAsset is shared by the zone and the teleporter
			// at the same index, and its zoneId equals that index.
			var zoneAsset = new ZoneAsset { name = "Zone" + i, zoneId = i, survival = i == 1 };
			var zone = new GameObject("Zone" + i, typeof(Zone), typeof(PhotonView));
			zone.transform.SetParent(game.map.transform);
			game.map.zones[i] = zone.GetComponent<Zone>();
			game.map.zones[i].zoneAsset = zoneAsset;
			var teleporter = new GameObject("Teleporter" + i, typeof(Teleporter));
			teleporter.transform.SetParent(game.town.transform);
			// Teleporters start inactive, so GetActiveTeleporter gives -1 until
			// EnableTeleporterFromMaster runs.
			teleporter.SetActive(false);
			game.town.teleporters[i] = teleporter.GetComponent<Teleporter>();
			game.town.teleporters[i].zoneAsset = zoneAsset;
		}
		hud.shop.prefab = new GameObject("ShopSlot", typeof(UI_ShopSellItem));
		// The prefab has no parent, so it needs its own Fill call and gets no Awake or Start
		// broadcast.
		Scene.Fill(hud.shop.prefab);
		var indicator = new GameObject("Indicator", typeof(PlayerIndicator), typeof(Image));
		indicator.GetComponent<PlayerIndicator>().image = indicator.GetComponent<Image>();
		hud.playerIndicator.indicatorPrefab = indicator;
		foreach (Component panel in new Component[] { hud.yesNoPrompt, hud.quitPrompt, hud.options, hud.uiIap, hud.giftSpinner, hud.gameover })
			panel.gameObject.SetActive(false);

		// InventoryManager and Storage load their save data in Awake, which reaches the whole tree
		// before any Start.
		root.BroadcastMessage("Awake");
		root.BroadcastMessage("Start");
		return game;
	}

	public static void Main()
	{
		Load();
		for (string line; (line = Console.ReadLine()) != null;)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			try
			{
				// Example: "MapController.zones.1.seed 7" gives the path MapController, zones, 1,
				// seed and the arg 7; it sets zone 1's seed to 7 and prints 7.
				object result = Call(words[0].Split('.'), words.Skip(1).ToArray());
				if (result != null)
					Console.WriteLine(result is Array array ? string.Join(",", array.Cast<object>()) : result);
			}
			catch (Exception e)
			{
				// DoNotWrapExceptions lets an invoked method's own exception message print here
				// instead of a TargetInvocationException's.
				Console.WriteLine(e.Message);
			}
		}
	}

	// Walks the members from a component found in the scene, or a static class; the last one is
	// called with the args, or set to the arg.
	static object Call(string[] path, string[] args)
	{
		// First throws when no type in GameController's assembly has this name, and Main prints
		// that message.
		Type type = typeof(GameController).Assembly.GetTypes().First(t => t.Name == path[0]);
		object target = typeof(Component).IsAssignableFrom(type) ? Object.FindObjectOfType(type) : null;
		for (int i = 1; i < path.Length; i++)
		{
			// Only the last segment receives arguments, so any method called midway must have no
			// required parameters.
			string[] given = i == path.Length - 1 ? args : new string[0];
			if (int.TryParse(path[i], out int index))
				target = ((IList)target)[index];
			else if (type.GetField(path[i], Members) is FieldInfo field)
			{
				if (given.Length > 0)
					field.SetValue(target, Convert(given[0], field.FieldType));
				target = field.GetValue(target);
			}
			else if (type.GetProperty(path[i], Members) is PropertyInfo property)
			{
				if (given.Length > 0)
					property.SetValue(target, Convert(given[0], property.PropertyType));
				target = property.GetValue(target);
			}
			else
			{
				// The first method whose parameter count fits wins: it needs at least as many
				// parameters as args and no more required ones than args. For example, Open(float)
				// with no args does not match.
				MethodInfo method = type.GetMethods(Members).First(m => m.Name == path[i] && m.GetParameters().Length >= given.Length
					&& m.GetParameters().Count(p => !p.HasDefaultValue) <= given.Length);
				object[] values = method.GetParameters().Select((p, j) => j < given.Length ? Convert(given[j], p.ParameterType) : p.DefaultValue).ToArray();
				target = method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, values, null);
			}
			// If a step yields null, type becomes null and the next segment throws.
			type = target?.GetType();
		}
		return target;
	}

	static object Convert(string arg, Type type)
	{
		if (type.IsArray)
		{
			string[] parts = arg.Split(',');
			Array array = Array.CreateInstance(type.GetElementType(), parts.Length);
			for (int i = 0; i < parts.Length; i++)
				array.SetValue(Convert(parts[i], type.GetElementType()), i);
			return array;
		}
		// An unknown id makes a new non-local player, so an RPC aimed at that player is only
		// logged.
		if (type == typeof(PhotonPlayer))
			return PhotonPlayer.Find(int.Parse(arg)) ?? new PhotonPlayer(false, int.Parse(arg));
		if (type == typeof(PhotonMessageInfo))
			return new PhotonMessageInfo((PhotonPlayer)Convert(arg, typeof(PhotonPlayer)));
		if (type == typeof(ItemAsset))
			return GameController.instance.itemList.Item(int.Parse(arg));
		if (typeof(ScriptableObject).IsAssignableFrom(type))
		{
			var asset = (ScriptableObject)Activator.CreateInstance(type);
			asset.name = arg;
			return asset;
		}
		if (type.IsEnum)
			return Enum.Parse(type, arg);
		return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
	}
}
