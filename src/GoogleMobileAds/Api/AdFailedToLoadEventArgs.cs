/*
 * Event data for a failed ad load, holding the failure message as text.
 */
using System;

namespace GoogleMobileAds.Api
{
  public class AdFailedToLoadEventArgs : EventArgs
  {
    public string Message { get; set; }
	}
}
