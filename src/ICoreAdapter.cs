/// <summary>
/// Abstract base for platform services such as review prompts, cloud saves, the store link and
/// notifications. Every member is a no-op default: GetCloudData returns null, GetStoreLink returns
/// an empty string and IsCracked returns false.
/// </summary>
public abstract class ICoreAdapter
{
	/// <summary>
	/// Calling the virtual Init here runs any override before the subclass constructor body.
	/// </summary>
	public ICoreAdapter()
	{
		this.Init();
	}

	protected virtual void Init()
	{
	}

	public virtual void ReviewNow()
	{
	}

	public virtual void AskForReview(int launchesUntilPromt, float hoursUntilFirstPromt, float hoursBetweenPrompts, string title, string IngameMessage)
	{
	}

	public virtual void LoadCloudData()
	{
	}

	public virtual void SaveCloudData(string data)
	{
	}

	public virtual string GetCloudData()
	{
		return null;
	}

	public virtual string GetStoreLink()
	{
		return string.Empty;
	}

	public virtual bool IsCracked()
	{
		return false;
	}

	public virtual void RegisterPushnotification()
	{
	}

	public virtual void ClearLocalNotifications()
	{
	}

	public virtual void SendLocalNotification(float seconds, string message, CoreManager.eNotificationRepeatInterval repeat)
	{
	}
}
