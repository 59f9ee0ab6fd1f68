/*
 * Opens Google Play pages: the store listing of the running app, or a developer page picked by
 * account name; for other account types both methods do nothing. Other code reaches the component
 * through the static instance.
 */
using UnityEngine;

public class EssentialLinks : MonoBehaviour 
{
	public static EssentialLinks instance;
	void Start()
	{
		// Stays null until Start runs; if several components exist, the last to start wins.
		instance = this;
	}

	public void Rate_Us(AccountType AT)
	{
		if(AT == AccountType.GooglePlay)
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id="+Application.identifier);
		}
	}

	public void More_Games()
	{
	}

	public void More_Games(AccountNames AN, AccountType AT)
	{
		if(AT == AccountType.GooglePlay)
		{
			Application.OpenURL(MoregamesLinkStringAndroid(AN));
		}
	}

	string MoregamesLinkStringAndroid(AccountNames A)
	{
		string S=string.Empty;
		switch (A) 
		{
		case AccountNames.TapAction_Games:
			S= ("https://play.google.com/store/apps/developer?id=Example%20Developer%20One&hl=en");
			break;
		case AccountNames.Galactic_Games:
			S= ("https://play.google.com/store/apps/developer?id=Example+Developer+Two");
			break;
		case AccountNames.DragonMonster_Games:
			S= ("https://play.google.com/store/apps/developer?id=Example+Developer+Three");
			break;
		// An unlisted name returns an empty string, which is still passed to OpenURL.
		default:
			break;
		}
		return S;
	}
}
