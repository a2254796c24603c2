/*
 * EnableTeleporterFromMaster activates only the given index and hides the rest, or hides all of
 * them for an out-of-range index. GetActiveTeleporter returns the first active index, or -1 if
 * none is active.
 */
using UnityEngine;

public class TownController : MonoBehaviour
{
	public Teleporter[] teleporters;

	public int GetActiveTeleporter()
	{
		return System.Array.FindIndex(teleporters, t => t.gameObject.activeSelf);
	}

	public Teleporter Teleporter(int i)
	{
		return teleporters[i];
	}

	public void EnableTeleporterFromMaster(int index)
	{
		for (int i = 0; i < teleporters.Length; i++)
		{
			teleporters[i].gameObject.SetActive(i == index);
		}
	}
}
