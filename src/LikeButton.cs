using System;

using UnityEngine;

public class LikeButton : MonoBehaviour {
	
	private string ios_app_bundle = string.Empty;
	private string wp_app_bundle = string.Empty;

	private string android_makret_app_url = "market://details?id=";

	private string ios_market_app_url = "itms-apps://itunes.apple.com/app/";

	private string wp_market_app_url = "ms-windows-store:navigate?appid=";

	public void Action()
	{
		Application.OpenURL (GetAppMarketURL (GetAppBundle ()));
	}

	public string GetAppBundle()
	{
		string alias = string.Empty;
		
		// The codes are 0 for Android, 1 for iOS and 2 for the Windows store; any other code
		// leaves the string empty.
		switch (GetPlatform ()) {
		case 0:
			alias = Application.bundleIdentifier;
			break;
		
		case 1:
			alias = ios_app_bundle;
			break;
		
		case 2:
			alias = wp_app_bundle;
			break;
		
		}

		return alias;
		
	}
	
	public string GetAppMarketURL(string app_alias)
	{
		string url = string.Empty;
		
		switch (GetPlatform()) {
			
			case 0:
				url = android_makret_app_url + app_alias;
				break;
		
		case 1:
			url = ios_market_app_url + app_alias;
				break;
		
		case 2:
			url = wp_market_app_url + app_alias;
				break;
			
		}
		
		return url;
		
	}
	
	/// <summary>
	/// The same code drives both switches, so the id and the URL prefix always match.
	/// </summary>
	private int GetPlatform()
	{
		return 0;
	}
	
	
}
