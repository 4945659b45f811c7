// Stand-in for TabTale's PSDK (ads and app services), written from the game's calls, not from the
// library's source. Setup succeeds and the ready event is raised at once; every location is ready.
// A shown ad (a location or a rewarded ad) is printed with Engine.Say and stays open until the
// host closes it with PSDKMgr.CloseAd() or PSDKMgr.CloseRewardedAd(bool).
using System;
using UnityEngine;
using TabTale.Plugins.PSDK.MAS;

namespace TabTale.Plugins.PSDK
{
	/// <summary>One instance per type, made on first use and dropped on Engine.Reset.</summary>
	public static class PsdkSingleton<T> where T : class, new()
	{
		static T instance;

		static PsdkSingleton()
		{
			Engine.OnReset += () => instance = null;
		}

		public static T Instance
		{
			get
			{
				if (instance == null)
					instance = new T();
				return instance;
			}
		}
	}

	/// <summary>How the app came back; nothing in this stand-in reports a resume.</summary>
	public enum AppLifeCycleResumeState
	{
	}

	public class PsdkEventSystem
	{
		public static PsdkEventSystem Instance
		{
			get { return PsdkSingleton<PsdkEventSystem>.Instance; }
		}

		public event Action onPsdkReady;
		public event Action<AppLifeCycleResumeState> onResumeEvent;
		public event Action<AudioClip> onPlaySoundEvent;
		public event Action onStartAnimationEndedEvent;
		public event Action<string, long> onShownEvent;
		public event Action<string, long> onClosedEvent;
		public event Action onConfigurationLoadedEvent;
		public event Action<string, string> onLocationFailedEvent;
		public event Action<string, long> onLocationLoadedEvent;
		public event Action<bool> onRewardedAdDidClosedWithResultEvent;

		internal void RaisePsdkReady()
		{
			var h = onPsdkReady;
			if (h != null) h();
		}

		internal void RaiseShown(string location)
		{
			var h = onShownEvent;
			if (h != null) h(location, 0);
		}

		internal void RaiseClosed(string location)
		{
			var h = onClosedEvent;
			if (h != null) h(location, 0);
		}

		internal void RaiseRewardedAdClosed(bool rewarded)
		{
			var h = onRewardedAdDidClosedWithResultEvent;
			if (h != null) h(rewarded);
		}
	}

	public class AppLifecycleManager
	{
		public void SetConfigParams(int a, int b, int c)
		{
		}
	}

	public class LocationManagerService
	{
		public void ReportLocation(string location)
		{
		}

		public bool IsLocationReady(string location)
		{
			return true;
		}

		/// <summary>Shows the location's ad: says so, keeps it open and raises onShownEvent.</summary>
		public void Show(string location)
		{
			PSDKMgr.openLocation = location;
			Engine.Say("[Ad] " + location + " shown");
			PsdkEventSystem.Instance.RaiseShown(location);
		}
	}

	public class AppsFlyerService
	{
		public void ReportPurchase(string price, string currency)
		{
		}
	}

	public class PSDKMgr
	{
		internal static string openLocation;
		internal static bool rewardedAdOpen;

		static PSDKMgr()
		{
			Engine.OnReset += () =>
			{
				openLocation = null;
				rewardedAdOpen = false;
			};
		}

		readonly AppLifecycleManager appLifecycleManager = new AppLifecycleManager();
		readonly LocationManagerService locationManagerService = new LocationManagerService();
		readonly RewardedAdsService rewardedAdsService = new RewardedAdsService();
		readonly AppsFlyerService appsFlyerService = new AppsFlyerService();

		public static PSDKMgr Instance
		{
			get { return PsdkSingleton<PSDKMgr>.Instance; }
		}

		/// <summary>Always succeeds and raises onPsdkReady at once.</summary>
		public bool Setup(string config, string language)
		{
			PsdkEventSystem.Instance.RaisePsdkReady();
			return true;
		}

		public AppLifecycleManager GetAppLifecycleManager()
		{
			return appLifecycleManager;
		}

		public LocationManagerService GetLocationManagerService()
		{
			return locationManagerService;
		}

		public RewardedAdsService GetRewardedAdsService()
		{
			return rewardedAdsService;
		}

		public AppsFlyerService GetAppsFlyerService()
		{
			return appsFlyerService;
		}

		public void AppIsReady()
		{
		}

		/// <summary>The Android back key handed on: closes the open location ad, if any, and says
		/// whether it did.</summary>
		public bool OnBackPressed()
		{
			return CloseAd();
		}

		// ---- host handles ----

		/// <summary>The location whose ad is open, or null when none is.</summary>
		public static string OpenAd
		{
			get { return openLocation; }
		}

		/// <summary>True while a rewarded ad is open.</summary>
		public static bool RewardedAdOpen
		{
			get { return rewardedAdOpen; }
		}

		/// <summary>Closes the open location ad and raises onClosedEvent; false when none is open.</summary>
		public static bool CloseAd()
		{
			if (openLocation == null)
				return false;
			string location = openLocation;
			openLocation = null;
			Engine.Say("[Ad] " + location + " closed");
			PsdkEventSystem.Instance.RaiseClosed(location);
			return true;
		}

		/// <summary>
		/// Closes the open rewarded ad and raises onRewardedAdDidClosedWithResultEvent(rewarded);
		/// false when none is open.
		/// </summary>
		public static bool CloseRewardedAd(bool rewarded)
		{
			if (!rewardedAdOpen)
				return false;
			rewardedAdOpen = false;
			Engine.Say("[Ad] rewarded ad closed, " + (rewarded ? "rewarded" : "not rewarded"));
			PsdkEventSystem.Instance.RaiseRewardedAdClosed(rewarded);
			return true;
		}
	}
}

namespace TabTale.Plugins.PSDK.MAS
{
	public class RewardedAdsService
	{
		public bool IsAdReady()
		{
			return true;
		}

		/// <summary>Shows a rewarded ad: says so and keeps it open until the host closes it.</summary>
		public void ShowAd()
		{
			TabTale.Plugins.PSDK.PSDKMgr.rewardedAdOpen = true;
			Engine.Say("[Ad] rewarded ad shown");
		}
	}
}
