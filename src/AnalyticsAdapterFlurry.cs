/*
 * Analytics adapter with empty Init and TrackEvent overloads, so tracked events, timed or with
 * parameters, are dropped.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsAdapterFlurry : IAnalyticsAdapter
{
    private bool initied = false;

    public override void Init()
    {
    }

    public override void TrackEvent(eEvent e, bool timed = false)
    {
    }

    public override void TrackEvent(eEvent e, Dictionary<string, string> par, bool timed = false)
    {
    }
}
