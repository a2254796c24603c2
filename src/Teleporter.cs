/*
 * Holds the zone asset paired with this teleporter.
 */
using UnityEngine;

public class Teleporter : MonoBehaviour
{
	public ZoneAsset zoneAsset;
}
