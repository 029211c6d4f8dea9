using System.Collections.Generic;

public enum eSocialAdapter
{
	Facebook = 0
}

/// <summary>
/// Every member defaults to a no-op or an empty answer, so a network overrides only what it
/// supports. Init runs from the constructor, before any subclass constructor body.
/// </summary>
public abstract class ISocialAdapter
{
	public ISocialAdapter()
	{
		this.Init();
	}

	public virtual void Init()
	{
	}

	public virtual void Login()
	{
	}

	public virtual void Logout()
	{
	}

	public virtual void LoadFriends()
	{
	}

	public virtual SocialFriend GetMe()
	{
		return null;
	}

	public virtual List<SocialFriend> GetFriends()
	{
		return null;
	}

	public virtual string GetID()
	{
		return null;
	}

	public virtual bool IsLoggedIn()
	{
		return false;
	}

	public virtual bool IsFriendsLoaded()
	{
		return false;
	}

	public virtual void Share(Dictionary<string, string> pars)
	{
	}
}
