/*
 * Keeps one scene-persistent ADManger, created on demand, that drives a banner and interstitial
 * ads through the GoogleMobileAd plugin. Init returns early before showDate or when there is no
 * network. Otherwise it sets the unit IDs, creates banner1, hooks the interstitial events and
 * requests the first interstitial. Show, Hide and ADHight reach banner1 through Instance, so until
 * Init gets past its checks they do nothing or report 0.
 */
using UnityEngine;
using System;

public class ADManger : MonoBehaviour
{      
        private static string androidBanner = "YOUR_ANDROID_BANNER_UNIT_ID";
        private static string androidInterstitial = "YOUR_ANDROID_INTERSTITIAL_UNIT_ID";
        
        private static string iosBanner = "YOUR_IOS_BANNER_UNIT_ID";
        private static string iosInterstitial = "YOUR_IOS_INTERSTITIAL_UNIT_ID";
 
        private static DateTime showDate = new DateTime(2014,8,18);
        private bool IsInterstisialsAdReady;
        private GoogleMobileAdBanner banner1; 
        /// <summary>
        /// Banner height is scaled to a 720-unit screen height with integer division. For example,
        /// a 100 px banner on a 1440 px screen gives 100 * 720 / 1440 = 50. On iPhone, with any
        /// screen height other than 768, that value is doubled to 100.
        /// </summary>
        public static int ADHight
		{
			get{
				if(Instance.banner1 == null)
					return 0;
				if(!Instance.banner1.IsOnScreen)
					return 0;
				int hight = Instance.banner1.height * 720 / Screen.height;
				if(Application.platform == RuntimePlatform.IPhonePlayer && Screen.height != 768)
					hight *= 2;
				return hight;
			}
		}
		
        public static string getAdmobBannerId
        {
            get
            {
                return androidBanner;
            }
        }
        
        /// <summary>
        /// First access builds a new GameObject with this component and marks it DontDestroyOnLoad,
        /// so the banner survives scene changes.
        /// </summary>
        public static ADManger Instance
        {
            get
            {
                if(_instance == null)
                {
                    GameObject admanger = new GameObject();
                    admanger.AddComponent<ADManger>();
                    DontDestroyOnLoad(admanger);
                    _instance = admanger.GetComponent<ADManger>();
                }
                return _instance;
            }
        }
        private static ADManger _instance;
        
        public void Init()
        { 
            if(!isShowDate)
                return;
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {  
                 Debug.Log("Not Reachable");  
                  return;
            }  
			
			Debug.Log("InitAD");
			
            GoogleMobileAd.Init();
            GoogleMobileAd.SetBannersUnitID(androidBanner,iosBanner,string.Empty);
            GoogleMobileAd.SetInterstisialsUnitID(androidInterstitial,iosInterstitial,string.Empty); 
            banner1 = GoogleMobileAd.CreateAdBanner();
            GoogleMobileAd.AddTestDevice("YOUR_TEST_DEVICE_ID");
            GoogleMobileAd.controller.addEventListener("on_interstitial_ad_loaded",new EventHandlerFunction(OnInterstisialsLoaded));
            GoogleMobileAd.controller.addEventListener("on_interstitial_ad_opened",new EventHandlerFunction(OnInterstisialsOpen));
            // Failed loads reuse the opened handler, which clears IsInterstisialsAdReady.
            GoogleMobileAd.controller.addEventListener("on_interstitial_ad_failed_loading",new EventHandlerFunction(OnInterstisialsOpen));
            GoogleMobileAd.LoadInterstitialAd(); 
        }
     

        private void OnLevelWasLoaded()
        {
        }
         
        
        
        /// <summary>
        /// Only requests a load. The ad is displayed later by OnInterstisialsLoaded, and true just
        /// means the request was sent.
        /// </summary>
        public static bool ShowInterstitial()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {  
                 Debug.Log("Not Reachable");  
                  return false;
            }  
            GoogleMobileAd.LoadInterstitialAd(); 
			return true;
        }
        
        public static void Hide()
        {
			if(Instance.banner1 != null)
	            Instance.banner1.Hide();
        }
        
        public static void Show()
        { 
			if(Instance.banner1 != null)
	            Instance.banner1.Show();
        }
    
      
        /// <summary>
        /// Displays the interstitial as soon as it loads, so each load requested by Init or
        /// ShowInterstitial leads straight to display.
        /// </summary>
        private void OnInterstisialsLoaded()
        {
            IsInterstisialsAdReady = true;
            GoogleMobileAd.ShowInterstitialAd();
        }
        
        private void OnInterstisialsOpen()
        {
            IsInterstisialsAdReady = false;
            if (Application.internetReachability == NetworkReachability.NotReachable)
                return;
        }
        
        /// <summary>
        /// True once local time is at or after showDate, since DateTime.Compare gives a value of 0
        /// or less when the first argument is not later.
        /// </summary>
        public static bool isShowDate
        {
            get
            { 
                DateTime currentTime = DateTime.Now;
                DateTime showTime = showDate;
                if(DateTime.Compare(showTime,currentTime) <= 0)
                {
                    Debug.Log("Is Show AD Date.");
                    return true;
                }
                return false;
            }
        }
}
