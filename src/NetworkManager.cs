/*
 * Disconnects from Photon; DisconnectAndSync also marks GameController as needing a sync.
 */
using UnityEngine;

public class NetworkManager : MonoBehaviour
{
	public void Disconnect()
	{
		PhotonNetwork.Disconnect();
	}

	public void DisconnectAndSync()
	{
		Disconnect();
		GameController.instance.RequireSync(true);
	}
}
