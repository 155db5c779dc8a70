// Stand-in for the ad plugin (GoogleMobileAd, its event controller, GoogleMobileAdBanner,
// EventHandlerFunction). No ad is ever fetched: an interstitial "loads" when its unit id is set,
// and showing one only logs it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public delegate void EventHandlerFunction();

public class GoogleMobileAdController
{
    private readonly Dictionary<string, List<EventHandlerFunction>> m_listeners = new Dictionary<string, List<EventHandlerFunction>>();

    /// <summary>A listener already added for the event is not added again.</summary>
    public void addEventListener(string eventName, EventHandlerFunction handler)
    {
        if (!m_listeners.TryGetValue(eventName, out List<EventHandlerFunction> list))
            m_listeners[eventName] = list = new List<EventHandlerFunction>();
        if (!list.Contains(handler))
            list.Add(handler);
    }

    public void dispatch(string eventName)
    {
        if (m_listeners.TryGetValue(eventName, out List<EventHandlerFunction> list))
            list.ToList().ForEach(handler => handler());
    }
}

public class GoogleMobileAdBanner
{
    /// <summary>In screen pixels.</summary>
    public int height = 100;

    public bool IsOnScreen { get; private set; }

    public void Show() => IsOnScreen = true;

    public void Hide() => IsOnScreen = false;
}

public static class GoogleMobileAd
{
    public static readonly GoogleMobileAdController controller = new GoogleMobileAdController();
    private static string s_bannerId = "";
    private static string s_interstitialId = "";

    public static void Init() => Debug.Log("ads initialised");

    public static void SetBannersUnitID(string android, string ios, string windowsPhone) => s_bannerId = ForPlatform(android, ios, windowsPhone);

    public static void SetInterstisialsUnitID(string android, string ios, string windowsPhone) => s_interstitialId = ForPlatform(android, ios, windowsPhone);

    public static void AddTestDevice(string deviceId) { }

    /// <summary>No banner without its unit id.</summary>
    public static GoogleMobileAdBanner CreateAdBanner() => s_bannerId == "" ? null : new GoogleMobileAdBanner();

    public static void LoadInterstitialAd() =>
        controller.dispatch(s_interstitialId == "" ? "on_interstitial_ad_failed_loading" : "on_interstitial_ad_loaded");

    public static void ShowInterstitialAd()
    {
        Debug.Log("interstitial ad shown");
        controller.dispatch("on_interstitial_ad_opened");
    }

    private static string ForPlatform(string android, string ios, string windowsPhone) =>
        Application.platform == RuntimePlatform.Android ? android : Application.platform == RuntimePlatform.IPhonePlayer ? ios : windowsPhone;
}
