using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using Prime31;
using SimpleJSON;
#if UNITY_IPHONE
#endif

public class CoreAdapterGP : ICoreAdapter
{
    private string cloudData = string.Empty;
    private List<int> notifIds = new List<int>();


    protected override void Init()
    {
    }

    public override void AskForReview(int launchesUntilPrompt, float hoursUntilFirstPromt, float hoursBetweenPrompts, string title, string IngameMessage)
    {
    }

    public override bool IsCracked()
    {

        return false;
    }

    public override string GetCloudData()
    {
        return cloudData;
    }

    public override void LoadCloudData()
    {
    }

    private void OnSnapshotOpened(Prime31.GPGSnapshot data)
    {
        cloudData = System.Text.Encoding.ASCII.GetString(data.snapshotData);
        if (PluginManager.core.OnCloudDataArrived != null)
            PluginManager.core.OnCloudDataArrived(cloudData);
    }

    public override string GetStoreLink()
    {
        return PlatformData.StoreLink;
    }

    public override void ReviewNow()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.altato.xtremerider");
    }

    public override void SaveCloudData(string data)
    {

    }
    public override void SendLocalNotification(float seconds, string message, CoreManager.eNotificationRepeatInterval repeat)
    {
    }

    void ClearLocalNotifications()
    {
    }


    IEnumerator CheckForImmerive()
    {
        yield return new WaitForSeconds(2f);
        EtceteraAndroid.enableImmersiveMode(true);
        PluginManager.Instance.StartCoroutine(CheckForImmerive());
    }

    void SaveLocalNotifications()
    {

    }
    public override void RegisterPushnotification()
    {
    }


    static void OnApplicationFocus(bool focus)
    {
        if (focus)
        {

            EtceteraAndroid.enableImmersiveMode(true);

        }
    }

    private void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            EtceteraAndroid.enableImmersiveMode(true);
            ClearLocalNotifications();
        }
    }
}
