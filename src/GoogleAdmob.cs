using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleAdmob : MonoBehaviour {
	private bool showAds;
	
	private BannerView bannerView;
	private AdRequest request;
	
	void Start () {
		if (!GameManager.noAds) {
            RequestBanner ();
        }
	}

	/// <summary>
	/// Creates a bottom banner, loads it and keeps it hidden until ShowAds.
	/// </summary>
	void RequestBanner(){
		string unitId="YOUR_ADMOB_BANNER_UNIT_ID";
		
		if(!GameManager.noAds){
			// Create a 320x50 banner at the bottom of the screen.
			bannerView = new BannerView (unitId, AdSize.Banner, AdPosition.Bottom);
			
			// Create an empty ad request.
			request = new AdRequest.Builder ().Build ();
			
			// Load the banner with the request.
			bannerView.LoadAd (request);
			
			bannerView.Hide ();
			
			showAds = false;
		}
	}
	
	public void ShowAds(){
		// With noAds set at Start no banner exists, so toggling noAds afterwards would reach a
		// null bannerView here.
		if (!GameManager.noAds) {
			bannerView.Show ();
			showAds = true;
		}
	}
	
	public void HideAds(){
		if (!GameManager.noAds) {
			bannerView.Hide ();
			showAds = false;
		} else {
			if(bannerView != null){
				bannerView.Hide ();
			}
			showAds = false;
		}
	}
	
	public bool ShowingAds(){
		return showAds;
	}
	
	void OnDestroy(){
		if (bannerView != null) {
			bannerView.Destroy ();
		}
	}
}
