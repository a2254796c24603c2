/*
 * Zone data: an id used in the zone's save tag, and a survival flag.
 */
using UnityEngine;

public class ZoneAsset : ScriptableObject
{
	public int zoneId;
	public bool survival;
}
