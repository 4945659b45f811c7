/*
 * Connects the game to the PSDK ad and app-shelf services and to Unibill purchases, as a single
 * object that lives across scene loads. Awake publishes the static Instance, Start sets up PSDK
 * and Unibill, and OnEnable and OnDisable attach and detach the event handlers. The shown and
 * closed events set a flag and mute or unmute audio, and the Android back button in Update reads
 * that flag to choose between closing the shelf and quitting. A loaded session-start location is
 * shown once the first scene has been left. Completed purchases are reported to AppsFlyer with a
 * price string reduced to digits and dots.
 */
using System;
using System.Collections;
using System.Linq;

using Unibill;

using UnityEngine;

using TabTale.Plugins.PSDK;
using TabTale.Plugins.PSDK.MAS;

/// <summary>
/// Unity adds an AudioSource when this component is added in the editor; the app-shelf sound
/// handlers look it up with GetComponent each time.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class TTCommon : MonoBehaviour
{
    public const string kHasPurchasedAdsRemoval = "hasPurchasedAdsRemoval";
    public const string kSessionStartKey = "sessionStart";
    public const string kInterstitialKey = "sceneTransitions";
    public const string kMoreAppsKey = "moreApps";
    
    /// <summary>
    /// Null until Awake runs; if a second TTCommon wakes up, it replaces the first as Instance.
    /// </summary>
    public static TTCommon Instance = null;

    public bool IsPSDKInitialized
    {
        get { return _isPSDKInitialized; }
    }

    public bool IsInterstitialShown
    {
        get { return _isInterstitialShown; }
    }

    public bool IsBannerShown
    {
        get { return _isBannerShown; }
    }

    /// <summary>
    /// Set to local time only when ShowInterstitial actually shows a location.
    /// </summary>
    private DateTime lastAdDateTime;
    private const double minAdDelay = 30d;

    private bool _isPSDKInitialized = false;
    private bool _isInterstitialShown = false;
    private bool _isBannerShown = false;

    /// <summary>
    /// Returns null when no TTCommon has woken yet; otherwise the routine runs on the persistent
    /// singleton, so scene loads do not stop it.
    /// </summary>
    public static SGFCoroutine StartSGFCoroutine(IEnumerator routine)
    {
        if (Instance != null)
        {
            var coroutine = new SGFCoroutine(routine);
            // Unity iterates the wrapper's Run enumerator, and the Coroutine handle is kept on the
            // wrapper that is returned.
            coroutine.Coroutine = Instance.StartCoroutine(coroutine.Run());
            return coroutine;
        }
        return null;
    }

    public static SGFCoroutine<T> StartSGFCoroutine<T>(IEnumerator routine)
    {
        var coroutine = new SGFCoroutine<T>(routine);
        coroutine.Coroutine = Instance.StartCoroutine(coroutine.Run());
        return coroutine;
    }

    void Awake()
    {
        Instance = this;
        // Keeping the object across scene loads keeps the event subscriptions and coroutines alive
        // through level changes.
        DontDestroyOnLoad(gameObject);
    
        if(GetComponent<AudioSource>() == null)	// asset needs to have audio source component
        {
            gameObject.AddComponent<AudioSource>();
        }
    }

    // Use this for initialization
    void Start ()
    {
        // The lifecycle parameters are applied only when Setup reports success.
        if (PSDKMgr.Instance.Setup(null, null))
        {
            PSDKMgr.Instance.GetAppLifecycleManager().SetConfigParams(300, 3600, 10);
        }
        
        // Unibill is initialised whether or not the PSDK setup succeeded.
        Unibiller.Initialise(null);
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            // If Back button pressed
            if(Input.GetKeyDown(KeyCode.Escape))
            {
                // The flag is set by the shown and closed events for every location, so back
                // closes whatever PSDK location is on screen, not only the shelf.
                if(_isInterstitialShown)   //close shelf if it's shown
                {
                    Debug.Log("AndroidBackButtonPressed:: AppShelf shown closing it");

                    CloseAppShelf();
                }
                else    // close the game
                {
                    Debug.Log("AndroidBackButtonPressed:: Closing the app");

                    Application.Quit();
                }
            }
        }
	}

    void OnEnable()
    {
        // Each += here has a matching -= in OnDisable; if the pairs drift apart, disabling and
        // re-enabling makes the handlers fire more than once.
        PsdkEventSystem.Instance.onPsdkReady += PSDKReady;
        PsdkEventSystem.Instance.onResumeEvent += PSDKResumeEvent;
        
        PsdkEventSystem.Instance.onPlaySoundEvent += HandleAppShelfPlaySound;
        PsdkEventSystem.Instance.onStartAnimationEndedEvent += HandleAppShelfStartAnimationEnded;

        PsdkEventSystem.Instance.onShownEvent += HandleShownEvent;
        PsdkEventSystem.Instance.onClosedEvent += HandleClosedEvent;
        PsdkEventSystem.Instance.onConfigurationLoadedEvent += HandleConfigurationLoaded;
        PsdkEventSystem.Instance.onLocationFailedEvent += HandleLocationFailed;
        PsdkEventSystem.Instance.onLocationLoadedEvent += HandleLocationLoaded;

        Unibiller.onPurchaseFailed += HandleonPurchaseFailed;
        Unibiller.onPurchaseCompleteEvent += HandlePurchaseCompleteEvent;
    }
    
    void OnDisable()
    {
        PsdkEventSystem.Instance.onPsdkReady -= PSDKReady;
        PsdkEventSystem.Instance.onResumeEvent -= PSDKResumeEvent;

        PsdkEventSystem.Instance.onPlaySoundEvent -= HandleAppShelfPlaySound;
        PsdkEventSystem.Instance.onStartAnimationEndedEvent -= HandleAppShelfStartAnimationEnded;

        PsdkEventSystem.Instance.onShownEvent -= HandleShownEvent;
        PsdkEventSystem.Instance.onClosedEvent -= HandleClosedEvent;
        PsdkEventSystem.Instance.onConfigurationLoadedEvent -= HandleConfigurationLoaded;
        PsdkEventSystem.Instance.onLocationFailedEvent -= HandleLocationFailed;
        PsdkEventSystem.Instance.onLocationLoadedEvent -= HandleLocationLoaded;

        Unibiller.onPurchaseFailed -= HandleonPurchaseFailed;
        Unibiller.onPurchaseCompleteEvent -= HandlePurchaseCompleteEvent;
    }

    public void DebugLog(string info)
    {
        // Messages appear only in development builds.
        if(Debug.isDebugBuild)
        {
            Debug.Log(info);
        }
    }

    public void ShowRewardedVideo()
    {
        // Nothing happens when the service is missing or no ad is ready yet; the caller gets no
        // signal either way.
        var rewardedAdService = PSDKMgr.Instance.GetRewardedAdsService();
        if(rewardedAdService != null)
        {
            if(rewardedAdService.IsAdReady())
            {
                rewardedAdService.ShowAd();
            } 
        }
    }

    public void ShowInterstitial(string location = kInterstitialKey)
    {
        var locationsService = PSDKMgr.Instance.GetLocationManagerService();
		// The location is reported on every request, even when nothing is ready to show.
		locationsService.ReportLocation(location);
        if (locationsService.IsLocationReady(location))
        {
            locationsService.Show(location);
            lastAdDateTime = DateTime.Now;
        }
    }

    public void ShowAppShelf(string location = kMoreAppsKey)
    {
        var locationsService = PSDKMgr.Instance.GetLocationManagerService();
		locationsService.ReportLocation(location);
        if(locationsService.IsLocationReady(location))
        {
            locationsService.Show(location);
        }
    }

    public void CloseAppShelf()
    {
        // Closing is handed to the PSDK's own back-button handling, which fires the closed event
        // that clears the flag.
        PSDKMgr.Instance.OnBackPressed();
    }

    // Sent by EasyButtonMoreGames to the object tagged GlobalObject.
    void MoreGames()
    {
        ShowAppShelf();
    }

    void PSDKReady()
    {
        // Repeated ready events are ignored, so AppIsReady is sent once here; after a resume it is
        // sent every time.
        if (!_isPSDKInitialized)
        {
            DebugLog("PSDK is Ready");
            _isPSDKInitialized = true;
            
            PSDKMgr.Instance.AppIsReady();
        }
    }

    void PSDKResumeEvent(AppLifeCycleResumeState rs)
    {
        DebugLog("PSDK resumed with state: " + rs);
        PSDKMgr.Instance.AppIsReady();
    }

    private void HandleShownEvent(string location, long attributes)
    {
        DebugLog("Handle Shown Event");
        _isInterstitialShown = true;
		// Audio stays muted until HandleClosedEvent unmutes it, so a missed closed event leaves
		// the game silent.
		AudioSettings.instance.MuteMusic();
		AudioSettings.instance.MuteSound();
    }

    private void HandleClosedEvent(string location, long attributes)
    {
        DebugLog("Handle Closed Event");
        _isInterstitialShown = false;
		AudioSettings.instance.UnMuteMusic();
		AudioSettings.instance.UnMuteSound();
    }

    private void HandleConfigurationLoaded()
    {
        DebugLog("Handle Configuration Loaded");
    }

    private void HandleLocationFailed(string location, string psdkError)
    {
        DebugLog("Handle Location Failed.  Location: " + location + " psdkError: " + psdkError);
    }

    private void HandleLocationLoaded(string location, long attributes)
    {
        DebugLog("Handle Location Loaded.  Location: " + location);

        // Only the session-start location is shown automatically; other loaded locations are just
        // logged.
        if (location == TTCommon.kSessionStartKey)
        {
            StartCoroutine(ShowSessionStartRoutine());
        }
    }

    private IEnumerator ShowSessionStartRoutine()
    {
        // We want to skip the splash screen, so show after a level has been loaded
        while (Application.loadedLevel == 0)
        {
            yield return null;
        }
        ShowInterstitial(TTCommon.kSessionStartKey);
    }

    private void HandleAppShelfPlaySound(AudioClip ac)
    {
        DebugLog("Handle App Shelf Play Sound");
        
        // Each sound replaces the current clip, and the end of the start animation stops it.
        GetComponent<AudioSource>().clip = ac;
        GetComponent<AudioSource>().Play();
    }

    private void HandleAppShelfStartAnimationEnded()
    {
        DebugLog("Handle App Shelf Start Animation Ended");
        
        GetComponent<AudioSource>().Stop();
    }

    private void HandleonPurchaseFailed(PurchaseFailedEvent obj)
    {
        DebugLog("Handle Purchase Failed");
    }

    private void HandlePurchaseCompleteEvent(PurchaseEvent purchaseEvent)
    {
        DebugLog("Handle Purchase Complete Event");
        
        // With no purchased item, nothing is reported.
        PurchasableItem item = purchaseEvent.PurchasedItem;
        
        // Report AppsFlyer
        if(item != null)
        {
            var appsFlyer = PSDKMgr.Instance.GetAppsFlyerService();
            if(appsFlyer != null)
            {
                // Parsing or reporting errors are logged rather than rethrown, so the purchase
                // event handler finishes normally.
                try
                {
                    // Keeps only digits and dots; for example "$1,234.99" becomes "1234.99" and
                    // "€4.99" becomes "4.99".
                    string strippedPrice = new string(item.localizedPriceString.Where(itemc => Char.IsDigit(itemc) || itemc == '.').ToArray());		
                    appsFlyer.ReportPurchase(strippedPrice, item.isoCurrencySymbol);	
                    DebugLog("AppsFlyer::ReportPurchase \u00AD " + strippedPrice + " " + item.isoCurrencySymbol);
                } 
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
