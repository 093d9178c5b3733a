// Stand-in for the Heyzap ads SDK: ads "play" at once and report to their display listeners.
using UnityEngine;

namespace Heyzap
{
	public class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;

		public static void Start(string publisherId, int options)
		{
			Debug.Log("Heyzap: started, publisher " + publisherId + ", flags " + options);
		}

		public static void ShowMediationTestSuite()
		{
			Debug.Log("Heyzap: mediation test suite");
		}
	}

	public class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string state, string tag);

		const string Tag = "default";

		// Stand-in only: a test sets it false to have the video closed before its end.
		public static bool watchToEnd = true;

		static AdDisplayListener _listener;
		static bool _available;

		public static void SetDisplayListener(AdDisplayListener listener)
		{
			_listener = listener;
		}

		public static void Fetch()
		{
			_available = true;
		}

		public static bool IsAvailable()
		{
			return _available;
		}

		public static void Show()
		{
			if (!_available)
			{
				if (_listener != null)
					_listener("failed", Tag);
				return;
			}
			_available = false;
			Debug.Log("Heyzap: incentivized video " + (watchToEnd ? "watched to the end" : "closed early"));
			if (_listener == null)
				return;
			_listener("show", Tag);
			_listener(watchToEnd ? "incentivized_result_complete" : "incentivized_result_incomplete", Tag);
		}
	}

	public class HZInterstitialAd
	{
		public delegate void AdDisplayListener(string state, string tag);

		static AdDisplayListener _listener;

		public static void SetDisplayListener(AdDisplayListener listener)
		{
			_listener = listener;
		}

		public static void Show()
		{
			Debug.Log("Heyzap: interstitial shown");
			if (_listener != null)
				_listener("show", "default");
		}
	}

	public class HZBannerShowOptions
	{
		public const string POSITION_TOP = "top";
		public const string POSITION_BOTTOM = "bottom";

		public string Position = POSITION_BOTTOM;
	}

	public class HZBannerAd
	{
		public static void ShowWithOptions(HZBannerShowOptions options)
		{
			Debug.Log("Heyzap: banner at the " + options.Position);
		}
	}
}
