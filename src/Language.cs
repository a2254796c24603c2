/*
 * Loads "key=text" lines in Awake; Translate falls back to the key itself, so a missing key shows
 * as its name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Language : MonoBehaviour
{
	Dictionary<string, string> texts = new Dictionary<string, string>();

	// Each line of Resources/lang is "key=text".
	void Awake()
	{
		foreach (string line in Resources.Load<TextAsset>("lang").text.Split('\n', StringSplitOptions.RemoveEmptyEntries))
		{
			// Splitting in two keeps any later '=' inside the text.
			string[] pair = line.Trim().Split('=', 2);
			texts[pair[0]] = pair[1];
		}
	}

	public string Translate(string key)
	{
		return texts.TryGetValue(key, out string text) ? text : key;
	}
}
