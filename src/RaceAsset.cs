/*
 * Race data: an asset whose only own field is its sprite.
 */
using UnityEngine;

public class RaceAsset : ScriptableObject
{
	public Sprite sprite;
}
