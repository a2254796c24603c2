/*
 * RequestZone sends the seed by RPC to one player, whose RpcReceiveSeed stores it; Save writes it
 * under a tag such as zone1.
 */
using UnityEngine;

public class Zone : MonoBehaviour
{
	public ZoneAsset zoneAsset;
	public int seed;

	public void RequestZone(PhotonPlayer player)
	{
		GetComponent<PhotonView>().RPC("RpcReceiveSeed", player, seed);
	}

	[PunRPC]
	void RpcReceiveSeed(int zoneSeed)
	{
		seed = zoneSeed;
	}

	public void Save()
	{
		ES2.Save(seed, Definitions.m_CharacterSavePath + "&tag=zone" + zoneAsset.zoneId);
	}
}
