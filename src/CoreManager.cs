/*
 * Forwards review prompts, cloud-data loading and saving, the store link lookup, a cracked-build
 * check, and local and push notification calls to a single ICoreAdapter given to the constructor.
 * Each public method first checks the adapter for null. Without one, it writes a Unity log message
 * and returns a neutral value instead of throwing. Saving is the only call that also reads a
 * PlayerPrefs setting before forwarding.
 */
using UnityEngine;
using System;

public class CoreManager
{
    /// <summary>
    /// Set once in the constructor and never reassigned, so a null passed there makes every call
    /// below take its logging branch.
    /// </summary>
    private ICoreAdapter coreAdapter;

    public bool isCloudDataArrived;
    public Action<string> OnCloudDataArrived;
    
    public CoreManager(ICoreAdapter coreAdapter)
    {
        this.coreAdapter = coreAdapter;
    }

    public void ReviewNow()
    {
        if (coreAdapter != null)
        {
            coreAdapter.ReviewNow();
        }
        else
        {
            Debug.Log("There is no coreAdapter attached!");
        }
    }

    public void AskForReview(int launchesUntilPromt, float hoursUntilFirstPromt, float hoursBetweenPrompts, string title, string IngameMessage)
    {
        if (coreAdapter != null)
        {
            coreAdapter.AskForReview(launchesUntilPromt, hoursUntilFirstPromt, hoursBetweenPrompts, title, IngameMessage);
        }
        else
        {
            Debug.Log("There is no coreAdapter attached!");
        }
    }

    public void LoadCloudData()
    {
        if (coreAdapter != null)
        {
            coreAdapter.LoadCloudData();
        }
        else
        {
            Debug.Log("There is no coreAdapter attached!");
        }
    }

    public void SaveCloudData(string data)
    {
        // GetInt returns -1 when the key is absent, so saving is skipped only when the flag was
        // explicitly stored as 0; an unset key or a value of 1 both reach the adapter.
        if (PlayerPrefs.GetInt("CloudEnabled", -1) == 0)
            return;
        if (coreAdapter != null)
        {
            coreAdapter.SaveCloudData(data);
        }
        else
        {
            Debug.Log("There is no coreAdapter attached!");
        }
    }

    public string GetCloudData()
    {
        if (coreAdapter != null)
        {
            return coreAdapter.GetCloudData();
        }
        else
        {
            Debug.Log("There is no coreAdapter attached!");
            // Callers get null here but an empty string from GetStoreLink, so the two
            // missing-adapter results must be checked differently.
            return null;
        }
    }

    public string GetStoreLink()
    {
        if (coreAdapter != null)
        {
            return coreAdapter.GetStoreLink();
        }
        else
        {
            Debug.Log("There is no coreAdapter attached!");
            return string.Empty;
        }
    }

    public bool IsCracked()
    {
        if (coreAdapter != null)
        {
            return coreAdapter.IsCracked();
        }
        else
        {
            Debug.Log("There is no coreAdapter attached!");
            // With no adapter, the build is reported as not cracked.
            return false;
        }
    }

    public void ClearLocalNotifications()
    {
        if (coreAdapter != null)
        {
            coreAdapter.ClearLocalNotifications();
        }
        else
        {
            Debug.Log("There is no coreAdapter attached!");
        }
    }

    public void SendLocalNotification(float seconds, string message, eNotificationRepeatInterval repeat)
    {
        if (coreAdapter != null)
        {
            coreAdapter.SendLocalNotification(seconds, message, repeat);
        }
        else
        {
            Debug.Log("There is no coreAdapter attached!");
        }
    }

    public void RegisterPushnotification()
    {
        if (coreAdapter != null)
        {
            coreAdapter.RegisterPushnotification();
        }
        else
        {
            Debug.Log("There is no coreAdapter attached!");
        }
    }

    /// <summary>
    /// Nested in CoreManager, so callers write CoreManager.eNotificationRepeatInterval;
    /// SendLocalNotification hands the value to the adapter unchanged.
    /// </summary>
    public enum eNotificationRepeatInterval
    {
        None,
        Hour, 
        Day, 
        Week
    }
}
