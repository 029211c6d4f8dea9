/*
 * Analytics adapter whose Init and both TrackEvent overloads do nothing, so events are dropped.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsAdapterEditor : IAnalyticsAdapter 
{
	public override void Init ()
	{
		
	}

	public override void TrackEvent(eEvent e, bool timed = false)
	{
	}

	public override void TrackEvent(eEvent e, Dictionary<string,string> par, bool timed = false)
	{
	}
}
