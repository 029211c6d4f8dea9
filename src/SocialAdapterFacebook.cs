/*
 * Answers ISocialAdapter queries from private fields that hold the signed-in user, the friend list
 * and the login flag. Links are shared through the Facebook SDK, and a completed share is reported
 * through Game.LastShareAction.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

public class SocialAdapterFacebook : ISocialAdapter {

	public SocialAdapterFacebook (){
	}

	public override void Init(){
	}

	private bool isLoggedIn = false;
	private SocialFriend me = null;
	private List<SocialFriend> friends = null;
	private List<Score> scores = null;

	public override void Login(){
	}

	public override void Logout(){
	}


	public override void LoadFriends(){
	}

	public override SocialFriend GetMe(){
		return me;
	}

	public override List<SocialFriend> GetFriends(){
		return friends;
	}

	public override string GetID(){
		// Returns null while no user is stored.
		if (me != null) 
		{
			return me.id;
		}
		return null;
	}


	public override bool IsLoggedIn(){
		return isLoggedIn;
	}

	public override void Share(Dictionary<string,string> pars){
		// Needs all four keys, and the two URL values must be absolute URIs. Otherwise the lookup
		// or the Uri constructor throws.
		FB.ShareLink(new System.Uri(pars["contentUrl"]), pars["contentTitle"], pars["contentDescription"], new System.Uri(pars["photoUrl"]), OnFacebookShare);
	}


	private int friendPicCounter = 0;


	private bool initied = false;

	void OnFacebookInit()
	{
	}

	void OnFacebookShare (IShareResult shareResult)
	{
		// Reports only a share that had no error and was not cancelled, and only when a handler is
		// set.
		if (string.IsNullOrEmpty(shareResult.Error) && !shareResult.Cancelled && Game.LastShareAction != null)
			Game.LastShareAction(eSocialAdapter.Facebook);
	}

	private bool isFriendsArrived = false;

	void OnFacebookLoggedIn (ILoginResult loginResult){
	}

	public override bool IsFriendsLoaded (){
		// The list counts as loaded once it exists, even if it is empty.
		if (friends != null) {
			return true;
		} else {
			return false;
		}
	}
}
