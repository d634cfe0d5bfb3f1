using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;

/// <summary>
/// Controller of the begining scene
/// </summary>
public class BeginingGameController : MonoBehaviour {

	public Text bestScoreText;
	//Ads
	private BannerView banner;

    /// <summary>
    /// Start is called when the script instance is being loaded
    /// </summary>
    void Start () {
		// GetInt returns 0 when no Highscore has been saved yet, so a first launch shows "BEST:
		// 0".
		bestScoreText.text = "BEST: " + PlayerPrefs.GetInt ("Highscore").ToString ();
		//Ads
		RequestBanner();
	}
	
	/// <summary>
	/// Update is called every frame, if the MonoBehaviour is enabled
	/// </summary>
	void Update () {
		//When pressing back key, this game is quitted.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
	}

	/// <summary>
	/// OnDestroy is called when the scene is left: its banner goes with it.
	/// </summary>
	void OnDestroy () {
		// This relies on Start having run RequestBanner, since banner is only created there.
		banner.Destroy ();
	}

	//Ads
	public void RequestBanner(){
		string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

		//Create a 320x50 banner at the bottom of the scren.
		this.banner = new BannerView (adUnitId, AdSize.Banner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
		// The banner loads on its own after this call; nothing here waits for it.
		this.banner.LoadAd (request);
	}
}
