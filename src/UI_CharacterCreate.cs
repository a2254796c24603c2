/*
 * Holds the race assets and returns one by its array index.
 */
using UnityEngine;

public class UI_CharacterCreate : MonoBehaviour
{
	public RaceAsset[] races;

	public RaceAsset RaceAssetAtIndex(int i)
	{
		return races[i];
	}
}
