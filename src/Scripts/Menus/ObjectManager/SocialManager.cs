using UnityEngine;

// On the object tagged SocialManager: the Twitter login.
public class SocialManager : MonoBehaviour {

	/// <summary>
	/// Asks the service on every call; no login state is kept in this class.
	/// </summary>
	public bool TwitterIsLoggedIn ()
	{
		return Twitter.TwitterService.IsLoggedIn ();
	}

	public void TwitterLogin ()
	{
		Twitter.TwitterService.Login (null);
	}
}
