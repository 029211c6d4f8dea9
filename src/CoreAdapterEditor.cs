using UnityEngine;
using UnityEngine.UI;
using System;

public class CoreAdapterEditor : ICoreAdapter {

    string cloudData = string.Empty;
    public CoreAdapterEditor() : base() { }

    protected override void Init() {
    }

    public override void AskForReview(int launchesUntilPromt, float hoursUntilFirstPromt, float hoursBetweenPrompts, string title, string IngameMessage) {
        // A stored RateNever value of 1 ends the check at once.
        if (PlayerPrefs.GetInt("RateNever", 0) == 1) {
            return;
        }

        string prevRateString = PlayerPrefs.GetString("LastRate", "no");
        if (prevRateString != "no") {
            DateTime lastRate = DateTime.Parse(prevRateString);
            // The hour interval becomes whole minutes by truncation, so 1.5 hours gives 90 and
            // 0.01 hours gives 0.
            if ((DateTime.Now - lastRate).TotalMinutes < (int)(hoursBetweenPrompts * 60))
                return;
        }
    }
    public override bool IsCracked() {
        return false;
    }
    public override string GetCloudData() {
        return cloudData;
    }
    public override void LoadCloudData() {

    }
    public override string GetStoreLink() {
        return "Editor";
    }
    public override void RegisterPushnotification() {

    }
    public override void ReviewNow() {

    }
    public override void SaveCloudData(string data) {

    }
    public override void SendLocalNotification(float seconds, string message, CoreManager.eNotificationRepeatInterval repeat) {

    }

}
