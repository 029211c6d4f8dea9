/*
 * Ad adapter that reports nothing as available and shows nothing. Init does no work, and every
 * availability, cache and show override returns false, whether for video ads, the offerwall,
 * interstitials or more-games.
 */
using UnityEngine;

public class AdAdapterApplovin : IADAdapter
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

    public override bool CacheMoregames()
    {
        return false;
    }

    /// <summary>
    /// Both overloads answer false whether or not a placement name is given, so no interstitial is
    /// ever reported as cached.
    /// </summary>
    public override bool HasCachedInterstitial() {
        return false;
    }

    public override bool HasCachedInterstitial(string placement)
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

    /// <summary>
    /// Takes an event string and ignores it; nothing in this class reacts to it.
    /// </summary>
    public void OnAppLovinEventReceived(string ev)
    {
    }
}
