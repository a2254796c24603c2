// Stand-in for Photon PUN, the game's server: a plain stand-in with one room. RPCs aimed at the local
// player run here at once; those that also go to others are printed, one line each.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class PunRPC : Attribute { }

public enum PhotonTargets { All, Others, MasterClient }

public class PhotonPlayer
{
	public int ID;
	public bool isLocal;
	public object TagObject;
	public Hashtable customProperties = new Hashtable();

	public PhotonPlayer(bool isLocal, int id)
	{
		this.isLocal = isLocal;
		ID = id;
	}

	public bool isMasterClient { get { return PhotonNetwork.otherPlayers.Prepend(PhotonNetwork.player).All(p => p.ID >= ID); } }

	public override string ToString() { return ID.ToString(); }

	public static PhotonPlayer Find(int id)
	{
		return PhotonNetwork.otherPlayers.Prepend(PhotonNetwork.player).FirstOrDefault(p => p.ID == id);
	}
}

public static class PhotonNetwork
{
	public static bool offlineMode;
	public static PhotonPlayer player = new PhotonPlayer(true, 1);
	/// <summary>
	/// No player ever joins here: otherPlayers stays empty unless it is set directly, unlike PUN,
	/// where the server fills it.
	/// </summary>
	public static PhotonPlayer[] otherPlayers = new PhotonPlayer[0];
	public static bool isMasterClient { get { return player.isMasterClient; } }

	public static void Disconnect()
	{
		Debug.Log("Disconnected");
		// Only logs and clears the other players; PUN disconnects asynchronously and then calls
		// OnDisconnectedFromPhoton.
		otherPlayers = new PhotonPlayer[0];
	}
}

public struct PhotonMessageInfo
{
	public PhotonPlayer sender;

	public PhotonMessageInfo(PhotonPlayer sender) { this.sender = sender; }
}

public class PhotonView : MonoBehaviour
{
	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		bool masterHere = target == PhotonTargets.MasterClient && PhotonNetwork.isMasterClient;
		if (target == PhotonTargets.All || masterHere)
			Run(methodName, parameters);
		if (!masterHere)
			Send(methodName, target, parameters);
	}

	public void RPC(string methodName, PhotonPlayer target, params object[] parameters)
	{
		if (target.isLocal)
			Run(methodName, parameters);
		else
			Send(methodName, target, parameters);
	}

	void Run(string methodName, object[] parameters)
	{
		foreach (Component component in gameObject.components)
		{
			MethodInfo method = component.GetType().GetMethod(methodName, UnityEngine.Object.Members);
			if (method == null || !method.IsDefined(typeof(PunRPC)))
				continue;
			// A handler that takes a PhotonMessageInfo last is told who sent the call: here, this player.
			object[] args = method.GetParameters().Length > parameters.Length ? parameters.Append(new PhotonMessageInfo(PhotonNetwork.player)).ToArray() : parameters;
			method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	static void Send(string methodName, object target, object[] parameters)
	{
		var args = parameters.Select(p => p is Array array ? string.Join(",", array.Cast<object>()) : p);
		Debug.Log("RPC " + methodName + " -> " + target + " (" + string.Join(", ", args) + ")");
	}
}
