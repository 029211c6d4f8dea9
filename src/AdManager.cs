using UnityEngine;
using System;

/// <summary>
/// Thin facade over IADAdapter in CoreManager's style: calls are forwarded, and with no adapter it
/// logs and falls back to false. The adapter reports a rewarded video's end through the three
/// callbacks.
/// </summary>
public class AdManager
{
    private IADAdapter adAdapter;

    public Action OnVideoFinished;
    public Action OnVideoCancelled;
    public Action<int> OnVirtualCurrencyEarned;

    public AdManager(IADAdapter adAdapter)
    {
        this.adAdapter = adAdapter;
    }

    /// <summary>
    /// Fullscreen ads are off once premium is bought.
    /// </summary>
    public bool AdsEnabled
    {
        get { return !User.HasPremiumIAP; }
    }

    public bool CacheFullscreenAd()
    {
        if (adAdapter != null)
        {
            return adAdapter.CacheFullscreenAd();
        }
        else
        {
            Debug.Log("There is no adAdapter attached!");
            return false;
        }
    }

    public bool CacheFullscreenAd(string placement)
    {
        if (adAdapter != null)
        {
            return adAdapter.CacheFullscreenAd(placement);
        }
        else
        {
            Debug.Log("There is no adAdapter attached!");
            return false;
        }
    }

    /// <summary>
    /// Shows nothing while ads are disabled.
    /// </summary>
    public bool ShowFullscreenAd()
    {
        if (!AdsEnabled)
            return false;
        if (adAdapter != null)
        {
            return adAdapter.ShowFullscreenAd();
        }
        else
        {
            Debug.Log("There is no adAdapter attached!");
            return false;
        }
    }

    public bool IsVideoAdAvailable()
    {
        if (adAdapter != null)
        {
            return adAdapter.IsVideoAdAvailable();
        }
        else
        {
            Debug.Log("There is no adAdapter attached!");
            return false;
        }
    }

    /// <summary>
    /// The rewarded video; its end comes back through OnVideoFinished / OnVideoCancelled and
    /// OnVirtualCurrencyEarned.
    /// </summary>
    public bool ShowVideoAd()
    {
        if (adAdapter != null)
        {
            return adAdapter.ShowVideoAd();
        }
        else
        {
            Debug.Log("There is no adAdapter attached!");
            return false;
        }
    }
}
