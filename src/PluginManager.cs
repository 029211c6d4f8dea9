using UnityEngine;

/// <summary>
/// Holds the platform services for the whole run: it is kept across scenes, and a second copy
/// destroys itself. The adapters are picked by platform in Awake.
/// </summary>
public class PluginManager : MonoBehaviour
{
	public static PluginManager Instance;

	public static CoreManager core;
	public static IAnalyticsAdapter analytics;
	public static AdManager ads;
	public static SocialManager social;
	public static IAPManager iap;

	/// <summary>
	/// Raised when the internet connection comes back after being lost.
	/// </summary>
	public static event System.Action OnConnectionOpened;

	private NetworkReachability lastReachability;

	void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
		MissionSystem.missionParams = User.MissionParams;
		lastReachability = Application.internetReachability;

		if (Application.platform == RuntimePlatform.Android)
		{
			core = new CoreManager(new CoreAdapterGP());
			analytics = new AnalyticsAdapterFlurry();
			ads = new AdManager(new AdAdapterUnityAds());
		}
		else
		{
			core = new CoreManager(new CoreAdapterEditor());
			analytics = new AnalyticsAdapterEditor();
			ads = new AdManager(new AdAdapterUnityAds());
		}
		social = new SocialManager(new SocialAdapterFacebook());
		iap = new IAPManager();
	}

	void Update()
	{
		// A second copy, still there until its destroy goes through, does not report.
		if (Instance != this)
			return;
		NetworkReachability reachability = Application.internetReachability;
		if (lastReachability == NetworkReachability.NotReachable && reachability != NetworkReachability.NotReachable)
		{
			if (OnConnectionOpened != null)
				OnConnectionOpened();
		}
		lastReachability = reachability;
	}
}
