// Stand-in for the Facebook SDK (Facebook.Unity): initialisation and the app-activation event,
// which is only printed. No Facebook service is reached.
using System;
using UnityEngine;

namespace Facebook.Unity
{
	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		public static void Init(Action onInitComplete)
		{
			IsInitialized = true;
			onInitComplete();
		}

		public static void ActivateApp() { Debug.Log("Facebook: app activated"); }
	}
}
