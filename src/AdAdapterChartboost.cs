/*
 * Ad adapter whose public overrides all return false and whose Init does nothing, alongside
 * private handlers for the end of a video ad. Each handler restores AudioListener.volume from
 * originalVolume. Completion and close also raise PluginManager.ads.OnVideoFinished when it has
 * subscribers, and only completion grants currency.
 */
using UnityEngine;

public class AdAdapterChartboost : IADAdapter
{
    bool initied;
    float originalVolume;

    public override void Init()
    {
    }

    #region Video Ads

    public override bool IsVideoAdAvailable()
    {
        return false;
    }

    public override bool IsImpressionVisible()
    {
        return false;
    }

    public override bool ShowVideoAd()
    {
        return false;
    }

    public override bool CacheVideoAd()
    {
        return false;
    }

    /// <summary>
    /// The volume comes back and the finish event fires before the reward, with CacheVideoAd called
    /// in between. i is passed unchanged to OnVirtualCurrencyEarned, so a call with 5 reports 5.
    /// </summary>
    private void AdCompleted(int i)
    {
		AudioListener.volume = originalVolume;
		if(PluginManager.ads.OnVideoFinished != null)
			PluginManager.ads.OnVideoFinished();
		CacheVideoAd();
		if(PluginManager.ads.OnVirtualCurrencyEarned != null)
			PluginManager.ads.OnVirtualCurrencyEarned(i);
    }

    /// <summary>
    /// Closing raises the finish event but gives no reward.
    /// </summary>
    private void AdClosed(string loc, string param)
    {
		AudioListener.volume = originalVolume;
		if(PluginManager.ads.OnVideoFinished != null)
			PluginManager.ads.OnVideoFinished();
    }

    /// <summary>
    /// Cancellation only restores the volume: it raises no finish event and gives no reward.
    /// </summary>
    private void AdCancelled(string loc, string param)
    {
		AudioListener.volume = originalVolume;
    }

    #endregion Video Ads

    #region Offerwall

    public override bool IsOfferwallAvailable()
    {
        return false;
    }

    public override bool ShowOfferwall()
    {
        return false;
    }

    #endregion Offerwall

    public override bool CacheFullscreenAd()
    {
        return false;
    }

    public override bool CacheFullscreenAd(string placement)
    {
        return false;
    }

    public override bool HasCachedInterstitial()
    {
        return false;
    }

    public override bool HasCachedInterstitial(string placement)
    {
        return false;
    }

    private static void CacheInterstitial(string str)
    {
        Debug.Log("DID FINISH CACHE "+str);
    }

    public override bool CacheMoregames()
    {
        return false;
    }

    public override bool ShowFullscreenAd()
    {
        return false;
    }

    public override bool ShowFullscreenAd(string placement)
    {
        return false;
    }

    public override bool ShowMoregames()
    {
        return false;
    }
}
