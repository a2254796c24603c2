/*
 * Ties a Photon player and a target to an image; IsActive reads the activeSelf that MakeActive
 * sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerIndicator : MonoBehaviour
{
	public PhotonPlayer photonPlayer;
	public Transform target;
	public PlayerController player;
	public Image image;

	public bool IsActive
	{
		get { return gameObject.activeSelf; }
	}

	public void MakeActive(bool active)
	{
		gameObject.SetActive(active);
	}
}
