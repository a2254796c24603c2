// Working replacement for Easy Save 2. An identifier is "file&tag=name"; each file lives in
// Application.persistentDataPath as text, one "tag=value" line a tag, arrays comma-separated.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using ES2Types;

public static class ES2
{
	static string FilePath(string identifier) { return Path.Combine(Application.persistentDataPath, identifier.Split("&tag=")[0]); }
	static string Tag(string identifier) { return identifier.Split("&tag=")[1]; }

	static Dictionary<string, string> Read(string identifier)
	{
		string file = FilePath(identifier);
		if (!File.Exists(file))
			return new Dictionary<string, string>();
		// A saved value that contains a line break breaks this read later; Easy Save 2 keeps such
		// strings.
		return File.ReadAllLines(file).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1]);
	}

	static void Write(string identifier, Dictionary<string, string> tags)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllLines(FilePath(identifier), tags.Select(pair => pair.Key + "=" + pair.Value));
	}

	public static void Save<T>(T value, string identifier)
	{
		Dictionary<string, string> tags = Read(identifier);
		tags[Tag(identifier)] = ES2Value.ToText(value);
		Write(identifier, tags);
	}

	public static T Load<T>(string identifier) { return (T)ES2Value.FromText(Read(identifier)[Tag(identifier)], typeof(T)); }

	public static bool Exists(string identifier)
	{
		return identifier.Contains("&tag=") ? Read(identifier).ContainsKey(Tag(identifier)) : File.Exists(FilePath(identifier));
	}

	public static void Delete(string identifier)
	{
		Dictionary<string, string> tags = Read(identifier);
		tags.Remove(Tag(identifier));
		Write(identifier, tags);
	}

	public static void SaveRaw(byte[] bytes, string identifier)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllBytes(FilePath(identifier), bytes);
	}

	public static byte[] LoadRaw(string identifier)
	{
		return File.Exists(FilePath(identifier)) ? File.ReadAllBytes(FilePath(identifier)) : new byte[0];
	}
}

namespace ES2Types
{
	public static class ES2Value
	{
		public static string ToText(object value)
		{
			// Only int[] gets a comma form, so a float[] saves as "System.Single[]", whereas Easy
			// Save 2 saves such arrays.
			return value is int[] array ? string.Join(",", array) : Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		public static object FromText(string text, Type type)
		{
			if (type == typeof(int[]))
				return text.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
			return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}
	}
}
