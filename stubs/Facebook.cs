// Stand-in for the Facebook SDK (sharing and sign-in service): a plain stand-in. A share is printed
// and answered as posted.
using System;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result);

	public interface IShareResult
	{
		bool Cancelled { get; }
		string Error { get; }
		string PostId { get; }
	}

	class ShareResult : IShareResult
	{
		public bool Cancelled { get { return false; } }
		public string Error { get { return null; } }
		public string PostId { get { return null; } }
	}

	public static class FB
	{
		public static bool IsInitialized;

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse)
		{
			IsInitialized = true;
			// Calls back before Init returns; the Facebook SDK initializes asynchronously and
			// calls back later.
			onInitComplete();
		}

		public static void ActivateApp() { }

		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
		{
			Debug.Log("Shared " + contentURL + " \"" + contentTitle + "\" " + photoURL);
			callback(new ShareResult());
		}
	}
}
