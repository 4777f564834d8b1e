/*
 * Stand-in for the game's ad service wrapper: no ads are shown. A rewarded video is always loaded
 * and ShowVideoReward finishes at once, calling onVideoReward (wired by the start); banners and
 * interstitials are only recorded; Rate opens the store page through Application.OpenURL.
 */
using System;
using UnityEngine;

public class GoogleAdsManager : MonoBehaviour
{
    public static GoogleAdsManager Ads;
    public static string storeUrl = "market://details?id=com.match3.game";
    public static string lastScreen;

    public bool isVideoLoaded = true;
    public Action onVideoReward;
    public bool bannerShown;
    public int interstitialsShown;

    void Awake()
    {
        Ads = this;
    }

    public void ShowBanner()
    {
        bannerShown = true;
    }

    public void HideBanner()
    {
        bannerShown = false;
    }

    public void ShowInterstitial()
    {
        interstitialsShown++;
    }

    public void ShowVideoReward()
    {
        if (onVideoReward != null)
            onVideoReward();
    }

    public static void Rate()
    {
        Application.OpenURL(storeUrl);
    }

    public static void LogScreen(string screenName)
    {
        lastScreen = screenName;
        Console.WriteLine("Screen: " + screenName);
    }
}
