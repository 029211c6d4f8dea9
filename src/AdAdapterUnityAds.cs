/*
 * Unity Ads adapter that initialises the SDK once the device is online and routes rewarded and
 * fullscreen ads through named placements. Init sets initied, which the video and fullscreen show
 * methods and the visibility and rewarded-availability checks test first, so those calls return
 * false before Init. Rewarded videos report their outcome from the SDK result callback through
 * OnVideoAdFinished, OnVideoAdCancelled and OnVirtualCurrencyEarned. Fullscreen ads mute
 * AudioListener while they play and restore the earlier volume in that callback.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdAdapterUnityAds : IADAdapter
{
    bool initied;

    public override void Init()
    {
		// Removing the handler first keeps at most one subscription. If Init runs again from the
		// event while the device is still offline, it re-adds itself once and waits for the next
		// OnConnectionOpened.
		PluginManager.OnConnectionOpened -= Init;
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			PluginManager.OnConnectionOpened +=Init;
			return;
		}

		if(Advertisement.isSupported)
		{
			Advertisement.Initialize(PlatformData.UnityAdAppID, false);
		}
		else
		{
			Debug.Log ("Platform not supported");
		}
		// These lines run even when the platform is unsupported, so initied becomes true without
		// Initialize having been called.
		adNetwork = eAdNetwork.UnityAds;
		initied = true;
    }

    public override bool IsVideoAdAvailable()
    {
        if (!initied) return false;
        if (Application.internetReachability == NetworkReachability.NotReachable) return false;
        return Advertisement.IsReady("rewardedVideo");
    }

    public override bool IsImpressionVisible()
    {
        if (!initied) return false;
        return Advertisement.isShowing;
    }

    public override bool ShowVideoAd()
    {
        if (!initied) return false;
        if (Application.internetReachability == NetworkReachability.NotReachable) return false;
        try
        {
            // Show returns before the ad plays, so true here means only that the request was made;
            // the outcome arrives later through the callback. A finished view grants 2 currency
            // units, and failed and skipped views both count as cancelled.
            OnVideoAdStart();
            Advertisement.Show("rewardedVideo", new ShowOptions
            {
                resultCallback = result =>
                {
                    if (result == ShowResult.Finished)
                    {
                        OnVideoAdFinished();
                        OnVirtualCurrencyEarned(2);
                    }
                    else if (result == ShowResult.Failed)
                    {
                        OnVideoAdCancelled();
                    }
                    else if (result == ShowResult.Skipped)
                    {
                        OnVideoAdCancelled();
                    }
                }
            });
        }
        catch (System.Exception)
        {
            return false;
        }
        return true;
    }

    public override bool IsOfferwallAvailable()
    {
        return false;
    }

    public override bool ShowOfferwall()
    {
        return false;
    }

    public override bool CacheFullscreenAd()
    {
        return true;
    }

    public override bool CacheFullscreenAd(string param)
    {
        return true;
    }

    public override bool HasCachedInterstitial()
    {
        // Unlike the show methods, these checks do not test initied or network reachability.
        return Advertisement.IsReady();
    }

    public override bool HasCachedInterstitial(string placement)
    {
        return Advertisement.IsReady(placement);
    }
    public override bool CacheMoregames()
    {
        return false;
    }

    public override bool ShowFullscreenAd()
    {
        if (!initied) return false;
        if (Application.internetReachability == NetworkReachability.NotReachable) return false;

        try
        {
            if (Advertisement.IsReady("video"))
            {
                // The volume is captured in the closure so that any result, whether finished,
                // skipped or failed, restores it. For example, 0.8 goes to 0 for the ad and back
                // to 0.8 afterwards.
                float oVol = AudioListener.volume;
                AudioListener.volume = 0f;

                Advertisement.Show("video", new ShowOptions
                {
                    resultCallback = result =>
                    {
                        AudioListener.volume = oVol;
                    }
                });
                return true;
            }
        }
        catch (System.Exception)
        {
            return false;
        }

        return false;
    }

    public override bool ShowFullscreenAd(string param)
    {
        if (!initied) return false;
        if (Application.internetReachability == NetworkReachability.NotReachable) return false;

        if (Advertisement.IsReady(param))
        {
            float oVol = AudioListener.volume;
            AudioListener.volume = 0f;

            Advertisement.Show(param, new ShowOptions
            {
                resultCallback = result =>
                {
                    AudioListener.volume = oVol;
                }
            });
            return true;
        }

        return false;
    }
    public override bool ShowMoregames()
    {
        return false;
    }
}
