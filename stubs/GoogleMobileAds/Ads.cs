/*
 * Stand-in for the mobile ad service, not the service: no ad is fetched or shown; each call is
 * logged, an interstitial counts as loaded once asked to load, and showing it raises its opened and
 * closed events at once.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build ()
            {
                return new AdRequest ();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize ();
    }

    public enum AdPosition
    {
        Top
    }

    public class InterstitialAd
    {
        private readonly string id;
        private bool loaded;

        public event EventHandler<EventArgs> AdOpened, AdClosing, AdClosed, AdLeftApplication;

        public InterstitialAd (string id)
        {
            this.id = id;
        }

        public void LoadAd (AdRequest request)
        {
            Debug.Log ("Ads: load interstitial " + id);
            loaded = true;
        }

        public bool IsLoaded ()
        {
            return loaded;
        }

        public void Show ()
        {
            Debug.Log ("Ads: show interstitial " + id);
            AdOpened?.Invoke (this, EventArgs.Empty);
            AdClosed?.Invoke (this, EventArgs.Empty);
        }
    }

    public class BannerView
    {
        private readonly string id;

        public BannerView (string id, AdSize size, AdPosition position)
        {
            this.id = id;
        }

        public void LoadAd (AdRequest request)
        {
            Debug.Log ("Ads: load banner " + id);
        }

        public void Hide ()
        {
            Debug.Log ("Ads: hide banner " + id);
        }

        public void Destroy ()
        {
            Debug.Log ("Ads: destroy banner " + id);
        }
    }
}
