using UnityEngine;
using GoogleMobileAds.Api;
using EasyMobile;

public class TsAdsManager : MonoBehaviour {

	public static bool FirstTimeFlag;
	private static string AndroidUnityIDLoc = null;
	private static string IOSUnityIDLoc;
	public static BannerView banner;
	public static InterstitialAd interstitial;

	[Header("Google Ad Id's")]
	public string PSUnityID = string.Empty;
	[Space(20f)]
	public string GooglePackage = string.Empty;
	[Header("Apple Ad Id's")]
	public string APUnityID = string.Empty;
	private static string GooglePackageLoc;

	// Use this for initialization
	void Start () {
		if (FirstTimeFlag == false) {
			FirstTimeFlag = true;

			AndroidUnityIDLoc = PSUnityID;
			IOSUnityIDLoc = APUnityID;
			GooglePackageLoc = GooglePackage;

			ShowBannerFirstTime ();
			InitializeUnityAds ();

			Advertising.LoadInterstitialAd (InterstitialAdNetwork.AdMob);
			Advertising.LoadInterstitialAd (InterstitialAdNetwork.IronSource);
		}
	}

	public void InitializeUnityAds()
	{
		string sUnityAppId = null;
		#if !UNITY_EDITOR && UNITY_ANDROID
		sUnityAppId = AndroidUnityIDLoc;
		#elif !UNITY_EDITOR && UNITY_IOS
		sUnityAppId = IOSUnityIDLoc;
		#elif UNITY_EDITOR
		sUnityAppId = AndroidUnityIDLoc;
		#endif

		if (UnityEngine.Advertisements.Advertisement.isSupported)
			UnityEngine.Advertisements.Advertisement.Initialize(sUnityAppId, Debug.isDebugBuild);
	}

	public static void ShowUnityAd()
	{
		if (UnityEngine.Advertisements.Advertisement.IsReady("video"))
			UnityEngine.Advertisements.Advertisement.Show("video");
		else
			ShowEasyMobileInterstitial ();
	}

	public static void ShowBannerFirstTime()
	{
		if (!EasyMobile.RuntimeManager.IsInitialized())
			EasyMobile.RuntimeManager.Init();
		Advertising.ShowBannerAd(BannerAdNetwork.AdMob, BannerAdPosition.Top, BannerAdSize.SmartBanner);
	}
		
	public static void ShowEasyMobileInterstitial()
	{
		Advertising.ShowInterstitialAd(InterstitialAdNetwork.AdMob);
		Advertising.LoadInterstitialAd(InterstitialAdNetwork.AdMob);
	}

	//----------------------------------Banner Ad Algorithm Start----------------------------


	public static void ShowBanner()
	{
		 EasyMobile.Advertising.ShowBannerAd(EasyMobile.BannerAdNetwork.AdMob, EasyMobile.BannerAdPosition.Top,EasyMobile.BannerAdSize.SmartBanner);
	}


	public static void HideBanner()
	{
		 EasyMobile.Advertising.HideBannerAd(EasyMobile.BannerAdNetwork.AdMob, adPlacement: AdPlacement.Default);
	}

	public static void ShowIronSourceInterstitial()
	{
		Advertising.ShowInterstitialAd(InterstitialAdNetwork.IronSource);
		Advertising.LoadInterstitialAd(InterstitialAdNetwork.IronSource);
	}

	#region FULL SCREEN ADVERTISEMENT-



	public static void ShowServerAd()
	{
		ShowServerImage.Static.showimage();
	}

	#endregion

	public static void LevelCompleteAdCheck()
	{
		if (GameManager.Instance.LevelCompleteAd)
		{
			GameManager.Instance.LevelCompleteAd = false;
			ShowIronSourceInterstitial();
		}
		else
		{
			GameManager.Instance.LevelCompleteAd = true;
			ShowServerAd();
			GameManager.Instance.IsServerAdShowed = true;
		}

	}


	#region CROSS PROMOTION CHECK

	public static void RateUs()
	{
		if (!GameManager.Instance.b_ExitDialogEnable)
		Application.OpenURL(string.Format("market://details?id={0}", GooglePackageLoc));

	}

	public static void LoadMoreFun()
	{
	}

	#endregion
}
