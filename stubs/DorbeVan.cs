// Stand-in for the DorbeVan ad service: it shows nothing and calls no network, it prints what it would show.
using System;

public class DorbeVan
{
	public enum TeldetixAdPostion { TopCenter, BannerBottom, BannerTop }

	public static void ShowAddBanner (TeldetixAdPostion position)
	{
		Console.WriteLine ("ad: banner " + position);
	}

	public static void HideAddBanner ()
	{
		Console.WriteLine ("ad: banner hidden");
	}

	public static void ShowInterstitial ()
	{
		Console.WriteLine ("ad: interstitial");
	}

	public static void ShowUnityAd ()
	{
		Console.WriteLine ("ad: Unity ad");
	}
}
