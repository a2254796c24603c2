/*
 * Indexes zones by id, with myCurrentZone at -1 meaning no zone yet.
 */
using UnityEngine;

public class MapController : MonoBehaviour
{
	public Zone[] zones;
	public int myCurrentZone = -1;

	public Zone Zone(int id)
	{
		return zones[id];
	}

	public Zone CurrentZone
	{
		get { return zones[myCurrentZone]; }
	}

	public bool InSurvivalZone
	{
		// The -1 test comes first, so CurrentZone is never read with index -1.
		get { return myCurrentZone != -1 && CurrentZone.zoneAsset.survival; }
	}

	public void ResetZone(int id)
	{
		zones[id].seed = new System.Random().Next();
	}
}
