/*
 * Forwards share and ad requests from UI calls: each public method logs, then either opens the
 * share link with Application.OpenURL or hands OnlineManager a banner or interstitial unit id, or
 * a show or hide request.
 */
using UnityEngine;

public class AdController : MonoBehaviour
{
    public static AdController instan;
    string linkShare = "https://play.google.com/store/apps/details?id=com.example.game";
    string idBanner = "ca-app-pub-0000000000000000/0000000000";
    string idIntertitial = "ca-app-pub-0000000000000000/1111111111";

    void Awake()
    {
        // Every Awake overwrites instan, so it holds the most recently awakened instance.
        instan = this;
    }

    public void Share()
    {
        Debug.Log("Share: " + linkShare);
        Application.OpenURL(linkShare);
    }

    public void LoadBanner()
    {
        Debug.Log("Load Banner: " + idBanner);
        OnlineManager.BannerLoad(idBanner);
    }

    public void ShowBanner()
    {
        Debug.Log("Show Banner");
        // The banner is placed at the bottom centre through TextAnchor.LowerCenter.
        OnlineManager.BannerShow(TextAnchor.LowerCenter);
    }

    public void HiddenBanner()
    {
        Debug.Log("Hidden Banner");
        OnlineManager.BannerHide();
    }

    public void LoadIntertitial()
    {
        Debug.Log("Load Intertitial ID: " + idIntertitial);
        OnlineManager.IntertitisalLoad(idIntertitial);
    }

    public void ShowIntertitial()
    {
        Debug.Log("Show Intertitial");
        OnlineManager.IntertitisalShow();
    }
}
