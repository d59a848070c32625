/*
 * Loads and shows Google Mobile Ads interstitials and a top banner. LoadAd must run before ShowAd.
 * ShowAd shows the interstitial on a one-in-twenty roll when it is loaded, and otherwise raises
 * switchState at once. Opening the ad raises the same flag, so switchState ends up true either
 * way. LoadBanner must run before DestroyBanner, which hides and then destroys the view.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;


public class AdManager : MonoBehaviour
{
    private AdRequest requestInter;
    private InterstitialAd interstitial;
    public string interstitialID;
    private BannerView bannerView;
    public string bannerID;

    /// <summary>
    /// Set to true by this class but never cleared by it.
    /// </summary>
    public bool switchState;

    public void LoadAd()
    {
        interstitial = new InterstitialAd(interstitialID);
        requestInter = new AdRequest.Builder()
            .Build();
        interstitial.LoadAd(requestInter);
        interstitial.AdClosed += HandleAdClosed;
        interstitial.AdClosing += HandleAdClosing;
        interstitial.AdLeftApplication += HandleAdLeftApplication;
        interstitial.AdOpened += HandleAdOpened;
    }
    private void HandleAdOpened(object sender, EventArgs e)
    {
        switchState = true;
    }
    private void HandleAdLeftApplication(object sender, EventArgs e)
    {
        // the switch was asked for once, when the ad opened
    }
    private void HandleAdClosing(object sender, EventArgs e)
    {
        // the switch was asked for once, when the ad opened
    }
    private void HandleAdClosed(object sender, EventArgs e)
    {
        // the switch was asked for once, when the ad opened
    }
    public void ShowAd()
    {
        // The integer Range excludes its upper bound, so this is 1..20 and an ad shows on about 5%
        // of calls.
        int randomNum = UnityEngine.Random.Range(1, 21);
        if (interstitial.IsLoaded() && randomNum == 1)
        {
            interstitial.Show();
        }
        else
        {
            switchState = true;
        }
    }
    //*************Баннер***************//
    public void LoadBanner()
    {
        bannerView = new BannerView(bannerID, AdSize.Banner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder()
            .Build();
        bannerView.LoadAd(request);
    }

    public void DestroyBanner()
    {
        bannerView.Hide();
        bannerView.Destroy();
    }
}
