/*
 * Forwards each string passed to the private onAppLovinEventReceived method to any subscribers of
 * the static OnAppLovinEventReceived event.
 */
using UnityEngine;

public class AppLovinEventListener : MonoBehaviour {
    public static event System.Action<string> OnAppLovinEventReceived;

    private void onAppLovinEventReceived(string ev)
    {
        if (OnAppLovinEventReceived != null) OnAppLovinEventReceived(ev);
    }
}
