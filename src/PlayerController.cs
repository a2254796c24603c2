/*
 * Holds the movement vector; StopMoving sets it to zero.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	public Vector2 movement;

	public void StopMoving()
	{
		movement = new Vector2(0, 0);
	}
}
