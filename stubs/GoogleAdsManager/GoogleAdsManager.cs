/*
 * Stand-in for the game's ad service wrapper: no ads are shown. A rewarded video is always loaded
 * and ShowVideoReward finishes at once, calling onVideoReward (wired by GameBuilder); showing or
 * hiding a banner and showing an interstitial do nothing; LogScreen prints the screen name; Rate
 * opens the store page through Application.OpenURL.
 */
using System;
using UnityEngine;

public class GoogleAdsManager : MonoBehaviour
{
    public static GoogleAdsManager Ads;
    public static string storeUrl = "market://details?id=com.match3.game";

    public bool isVideoLoaded = true;
    public Action onVideoReward;

    void Awake()
    {
        Ads = this;
    }

    public void ShowBanner()
    {
    }

    public void HideBanner()
    {
    }

    public void ShowInterstitial()
    {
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
        Console.WriteLine("Screen: " + screenName);
    }
}
