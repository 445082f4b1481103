// Stand-in for the Google Mobile Ads banner (namespace GoogleMobileAds.Api; an ad service, not
// rebuilt): nothing is fetched or shown, a banner only keeps whether it would be shown.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		internal static readonly List<BannerView> views = new List<BannerView>();

		public bool IsShown { get; private set; }

		// The position is the game's own AdPosition.
		public BannerView(string adUnitId, AdSize adSize, System.Enum position) { views.Add(this); }

		public void LoadAd(AdRequest request) { }

		public void Show() { IsShown = true; }

		public void Hide() { IsShown = false; }

		public void Destroy()
		{
			IsShown = false;
			views.Remove(this);
		}

		// Host: "shown", "hidden", or "none" when no banner exists.
		public static string State
		{
			get { return views.Exists(v => v.IsShown) ? "shown" : views.Count > 0 ? "hidden" : "none"; }
		}
	}
}
