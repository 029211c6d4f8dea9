using UnityEngine;

public enum eAdNetwork
{
	None = 0,
	UnityAds,
	Chartboost,
	Applovin
}

/// <summary>
/// Base of the ad networks' adapters. Every query and show call defaults to false, so a network
/// overrides only what it supports. Init runs from the constructor, before any subclass
/// constructor body.
/// </summary>
public abstract class IADAdapter
{
	protected eAdNetwork adNetwork = eAdNetwork.None;

	private float volumeBeforeAd = 1f;
	// Videos started and not yet answered: a second start, even one the network refuses, keeps the
	// volume saved by the first, and the last answer restores it.
	private int videosShowing = 0;

	public IADAdapter()
	{
		this.Init();
	}

	public virtual void Init()
	{
	}

	#region Video Ads

	public virtual bool IsVideoAdAvailable()
	{
		return false;
	}

	public virtual bool IsImpressionVisible()
	{
		return false;
	}

	public virtual bool ShowVideoAd()
	{
		return false;
	}

	public virtual bool CacheVideoAd()
	{
		return false;
	}

	#endregion Video Ads

	#region Offerwall

	public virtual bool IsOfferwallAvailable()
	{
		return false;
	}

	public virtual bool ShowOfferwall()
	{
		return false;
	}

	#endregion Offerwall

	public virtual bool CacheFullscreenAd()
	{
		return false;
	}

	public virtual bool CacheFullscreenAd(string placement)
	{
		return false;
	}

	public virtual bool HasCachedInterstitial()
	{
		return false;
	}

	public virtual bool HasCachedInterstitial(string placement)
	{
		return false;
	}

	public virtual bool CacheMoregames()
	{
		return false;
	}

	public virtual bool ShowFullscreenAd()
	{
		return false;
	}

	public virtual bool ShowFullscreenAd(string placement)
	{
		return false;
	}

	public virtual bool ShowMoregames()
	{
		return false;
	}

	#region Video ad hooks

	/// <summary>
	/// Mutes the game for the video, remembering the volume to restore.
	/// </summary>
	protected void OnVideoAdStart()
	{
		if (videosShowing++ == 0)
			volumeBeforeAd = AudioListener.volume;
		AudioListener.volume = 0f;
	}

	protected void OnVideoAdFinished()
	{
		if (--videosShowing == 0)
			AudioListener.volume = volumeBeforeAd;
		if (PluginManager.ads != null && PluginManager.ads.OnVideoFinished != null)
			PluginManager.ads.OnVideoFinished();
	}

	protected void OnVideoAdCancelled()
	{
		if (--videosShowing == 0)
			AudioListener.volume = volumeBeforeAd;
		if (PluginManager.ads != null && PluginManager.ads.OnVideoCancelled != null)
			PluginManager.ads.OnVideoCancelled();
	}

	protected void OnVirtualCurrencyEarned(int amount)
	{
		if (PluginManager.ads != null && PluginManager.ads.OnVirtualCurrencyEarned != null)
			PluginManager.ads.OnVirtualCurrencyEarned(amount);
	}

	#endregion Video ad hooks
}
