// Stand-in for the ad plug-in (OnlineManager): no ad network. It keeps which banner and
// interstitial are loaded and shown and prints each change; an interstitial shows only when one
// was loaded, and showing uses it up.
using UnityEngine;

public static class OnlineManager
{
	public static string banner, intertitial;
	public static bool bannerShown, intertitialShown;

	public static void BannerLoad(string id) { banner = id; Engine.Print("ad: banner loaded " + id); }

	public static void BannerShow(TextAnchor anchor)
	{
		if (banner == null) { Engine.Print("ad: no banner loaded"); return; }
		bannerShown = true;
		Engine.Print("ad: banner shown at " + anchor);
	}

	public static void BannerHide() { bannerShown = false; Engine.Print("ad: banner hidden"); }

	public static void IntertitisalLoad(string id) { intertitial = id; Engine.Print("ad: interstitial loaded " + id); }

	public static void IntertitisalShow()
	{
		intertitialShown = intertitial != null;
		Engine.Print(intertitialShown ? "ad: interstitial shown " + intertitial : "ad: no interstitial loaded");
		intertitial = null;
	}
}
