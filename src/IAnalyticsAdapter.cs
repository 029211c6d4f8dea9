/*
 * Lists the analytics event kinds and a base adapter that does nothing except store the
 * error-tracking flag, for subclasses to override.
 */
using System.Collections.Generic;

public enum eEvent
{
	userProperty = 0,
	Play,
	Die,
	DiePoliceChase,
	MultiplayerFinished,
	Levelup,
	UnlockPoliceChase,
	SkipMission,
	Opened_PremiumMembership,
	ControlModeChanged
}

public class IAnalyticsAdapter
{
	protected bool errorTracking;

	/// <summary>
	/// Init is virtual and called here, so a subclass override runs before that subclass's own
	/// constructor body.
	/// </summary>
	public IAnalyticsAdapter()
	{
		this.Init();
	}

	public virtual void Init()
	{
	}

	public virtual void SetErrorTracking(bool enable)
	{
		this.errorTracking = enable;
	}

	public virtual void TrackEvent(eEvent e, bool timed = false)
	{
	}

	public virtual void TrackEvent(eEvent e, Dictionary<string, string> par, bool timed = false)
	{
	}
}
