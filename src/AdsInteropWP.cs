/*
 * Passes ad requests and ad notices between callers and whatever code subscribes to its static
 * events, so neither side needs a reference to the other. Each public method raises one event with
 * a null sender and empty arguments, or does nothing when no handler is attached, so calls made
 * before anything subscribes are dropped. Placement identifiers and keys are held as compile-time
 * constants for handlers to read.
 */
using System;
using UnityEngine;

public static class AdsInteropWP
{
	#region -----   SMAATO Setup Ad Service   -----

	// ----   Ad Placement Ids   ----

	public const int smaato_PublisherID = 0; // Shared PublisherID

	public const int smaato_banner_AdspaceID = 0;		// Banner

	public const int smaato_interstitial_AdspaceID = 0;		// Interstitial

	#endregion -----   SMAATO Setup Ad Service   -----


	#region -----   ADDUPLEX Setup Ad Service   -----

	public const int adDuplex_banner_UnitID = 0;       // Banner

    public const int adDuplex_interstitial_UnitID = 0;      // Interstitial

    public const string adDuplex_AppKey = "YOUR_ADDUPLEX_APP_KEY";      // App Key
	
	#endregion -----   ADDUPLEX Setup Ad Service   -----


	#region -----   VUNGLE Setup Ad Service   -----

	public const string vungle_ApplicationID = "YOUR_VUNGLE_APPLICATION_ID";      // Connection Key

	#endregion -----   VUNGLE Setup Ad Service   -----


	/// <summary>
	/// Nine anchor positions forming a three-by-three grid of top, middle and bottom rows by left,
	/// centre and right, passed through RepositionAd unchanged.
	/// </summary>
	public enum AdPosition
	{
		Top_Centered,
		Top_Left,
		Top_Right,
		Bottom_Centered,
		Bottom_Left,
		Bottom_Right,
		Middle_Centered,
		Middle_Left,
		Middle_Right,
	}
	/// <summary>
	/// Handler signature for RepositionAd; unlike the other events it carries the requested
	/// position instead of a sender and EventArgs.
	/// </summary>
	public delegate void Callback(AdPosition ap_pos);

    public static event EventHandler InitialidseAdsEvent;
    public static event EventHandler LoadInterstitialEvent;
    public static event EventHandler ShowInterstitialEvent;
    public static event EventHandler OnInterstitialClosed;
    public static event EventHandler OnInterstitialShown;
    public static event EventHandler AdControlShow;
    public static event EventHandler AdControlHide;
    public static event Callback RepositionAd;

    public static void InitialiseAds()
    {
        // A null event means no subscriber, and invoking it would throw a NullReferenceException;
        // every raiser below uses the same check.
        if (InitialidseAdsEvent != null)
        {
            InitialidseAdsEvent(null, EventArgs.Empty);
        }
    }

    public static void ShowAdControl()
    {
        if (AdControlShow != null)
        {
            AdControlShow(null, EventArgs.Empty);
        }
    }

    public static void HideAdControl()
    {
        if (AdControlHide != null)
        {
            AdControlHide(null, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The position value is forwarded exactly as given, with no validation.
    /// </summary>
    public static void RepositionAdControl(AdPosition ad_pos)
    {
        if (RepositionAd != null)
		{
			RepositionAd(ad_pos);
        }
    }

    public static void LoadInterstitialAd()
	{
		if (LoadInterstitialEvent != null) 
		{
			LoadInterstitialEvent (null, EventArgs.Empty);
		}
	}
	
	public static void ShowInterstitialAd()
	{
		if (ShowInterstitialEvent != null) 
		{
			ShowInterstitialEvent (null, EventArgs.Empty);
		}
	}

	public static void InterstitialClose()
	{
		if (OnInterstitialClosed != null) 
		{
			OnInterstitialClosed (null, EventArgs.Empty);
		}
	}

	public static void InterstitialShow()
	{
		if (OnInterstitialShown != null) 
		{
			OnInterstitialShown (null, EventArgs.Empty);
		}
	}
}
