/*
 * Drives the scene-selection screen. It preloads interstitials from several ad SDKs. It then plays
 * either the return animation for the level the player last left or a welcome sequence on a first
 * visit. Menu buttons route to other scenes through PlayerPrefs: each play method writes a level
 * key before loading, and Start later reads that key to pick its animation. Ads go through a
 * persistent three-step rotation in showAds, and a load failure from any network calls that
 * rotation so another network is tried.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using ChartboostSDK;
using StartApp;
using GoogleMobileAds.Api;
using AudienceNetwork;

public class SceneSelectionManager : MonoBehaviour
{
	AudienceNetwork.InterstitialAd interstitialAd;
	public static SceneSelectionManager instance;
	public	GameObject[] characters;
	StartAppWrapper.AdEventListener listner;
	public UISprite toys;
	GoogleMobileAds.Api.InterstitialAd interstitial;

	/// <summary>
	/// Static handle to this component; if several instances wake, the last one wins.
	/// </summary>
	void Awake()
	{
		instance = this;
	}
	void OnEnable()
	{
		// Paired with the removal in OnDisable so the handler does not stay attached after this
		// object is disabled.
		Chartboost.didFailToLoadInterstitial += Chartboost_didFailToLoadInterstitial;
	}

	void Chartboost_didFailToLoadInterstitial (CBLocation arg1, CBImpressionError arg2)
	{
		showAds ();  
	}

	void OnDisable()
	{
		Chartboost.didFailToLoadInterstitial -= Chartboost_didFailToLoadInterstitial;
		if (interstitialAd != null) {
			interstitialAd.Dispose ();
		}
	}

	void showAdmob ()
	{
		interstitial.Show ();
	}

	/// <summary>
	/// Creates a new Audience Network interstitial, registers it with this GameObject and starts
	/// loading it. Only the failure callback acts, by falling back to showAds.
	/// </summary>
	public void LoadInterstitial ()
	{
		Debug.Log ("Loading interstitial ad...");

		this.interstitialAd = new AudienceNetwork.InterstitialAd ("YOUR_AUDIENCE_NETWORK_PLACEMENT_ID");
		this.interstitialAd.Register (gameObject);

		// Set delegates to get notified on changes or when the user interacts with the ad.
		this.interstitialAd.InterstitialAdDidLoad = (delegate() {
			Debug.Log ("Interstitial ad loaded.");
		});
		this.interstitialAd.InterstitialAdDidFailWithError = delegate(string error) {
			Debug.Log ("Interstitial ad failed to load with error: " + error);
			showAds ();
		};
		this.interstitialAd.InterstitialAdWillLogImpression = (delegate() {
			Debug.Log ("Interstitial ad logged impression.");
		});
		this.interstitialAd.InterstitialAdDidClick = (delegate() {
			Debug.Log ("Interstitial ad clicked.");
		});

		this.interstitialAd.LoadAd ();
	}
	/// <summary>
	/// Rotates on the stored "ads" counter. At 0 it shows Chartboost and stores 1, at 1 it shows
	/// AdMob and stores 2, and at 2 it shows StartApp and stores 0. The counter survives restarts,
	/// so the rotation carries on across launches. Any other value shows nothing and is left
	/// unchanged.
	/// </summary>
	void showAds ()
	{
		int numberAd = PlayerPrefs.GetInt ("ads",0);
		if (numberAd == 0) {
			numberAd ++;
			PlayerPrefs.SetInt ("ads",numberAd);
			Chartboost.showInterstitial (CBLocation.Default);
		} else if (numberAd == 1) {
			numberAd ++;
			PlayerPrefs.SetInt ("ads",numberAd);
			showAdmob ();
		} else if (numberAd == 2) {
			numberAd = 0;
			PlayerPrefs.SetInt ("ads",numberAd);
			StartAppWrapper.showAd();
		}
	}
	public void onReceiveAd ()
	{
	}

	public void onFailedToReceiveAd ()
	{
	}

	void Start ()
	{
		StartAppWrapper.loadAd ();
		LoadInterstitial ();
		RequestAdmobInterstitial ();
		// Shows the prize sprite stored under "wontoy", or "RedBunnyWin" if nothing was stored.
		toys.spriteName = PlayerPrefs.GetString("wontoy","RedBunnyWin");

		// A recorded last level means a return from a game. The clip named after that level plays
		// and input is blocked for 3 seconds. Then comes a rating prompt after 2 seconds while
		// RATE is 0, otherwise an ad after 1 second, invoked by method name.
		if (PlayerPrefs.GetString (LevelLoaderConstants.LASTLEVELLOADED, LevelLoaderConstants.NON) != LevelLoaderConstants.NON) {
			GetComponent<Animation>().Play (PlayerPrefs.GetString (LevelLoaderConstants.LASTLEVELLOADED, LevelLoaderConstants.NON));
			ScreenBlocker.instance.turnOn(3f);
			if(PlayerPrefs.GetInt(LevelLoaderConstants.RATE,0) == 0)
			{
				StartCoroutine(askForRate());
			}else
			{
				Invoke("showAds",1f);
			}
			StartCoroutine (stayCharacters ());
		} else {
			// With no level recorded, the welcome clip plays and the characters enter one by one.
			GetComponent<Animation>().Play ("Welcome");
			StartCoroutine (sendCharactersIn ());
			ScreenBlocker.instance.turnOn(3f);
		}
		// Any nonzero "muted" value silences all audio through the global listener volume.
		int muted = PlayerPrefs.GetInt ("muted",0);
		if (muted == 0) {
			AudioListener.volume = 1;
		} else {
			AudioListener.volume = 0;
		}
	}

	IEnumerator askForRate()
	{
		yield return new WaitForSeconds (2f);
		UIManager.instance.showRate ();
	}
	/// <summary>
	/// Waits 2 seconds, then activates each character and plays its default clip, 5 seconds apart.
	/// With three characters they appear at about 2, 7 and 12 seconds.
	/// </summary>
	IEnumerator sendCharactersIn ()
	{
		yield return new WaitForSeconds (2f);
		for (int i = 0; i<characters.Length; i++) {

			characters [i].SetActive (true);
			characters [i].GetComponent<Animation> ().Play ();
			yield return new WaitForSeconds (5f);

		}
	}
	IEnumerator stayCharacters ()
	{
	
		for (int i = 0; i<characters.Length; i++) {
			characters [i].SetActive (true);
			// Clip names are 1-based: index 0 plays "character1Stay", so each character needs a
			// clip with exactly that name.
			characters[i].GetComponent<Animation>().Play("character"+(1+i) + "Stay");
			yield return new WaitForSeconds (0f);
		}
	}


	/// <summary>
	/// LEVELTOLOAD holds the destination before LOADING opens, and LASTLEVELLOADED is what Start
	/// reads when this screen returns.
	/// </summary>
	public void playFuitsAndVegsScene ()
	{
		PlayerPrefs.SetString (LevelLoaderConstants.LEVELTOLOAD, LevelLoaderConstants.VEGITABLES);
		PlayerPrefs.SetString (LevelLoaderConstants.LASTLEVELLOADED, LevelLoaderConstants.VEGITABLES);
		Application.LoadLevel (LevelLoaderConstants.LOADING);
	}

	public void playBeautyScene ()
	{
		PlayerPrefs.SetString (LevelLoaderConstants.LEVELTOLOAD, LevelLoaderConstants.BEAUTY);
		PlayerPrefs.SetString (LevelLoaderConstants.LASTLEVELLOADED, LevelLoaderConstants.BEAUTY);
		Application.LoadLevel (LevelLoaderConstants.LOADING);
	}

	public void playToy ()
	{
		PlayerPrefs.SetString (LevelLoaderConstants.LEVELTOLOAD, LevelLoaderConstants.TOYS);
		PlayerPrefs.SetString (LevelLoaderConstants.LASTLEVELLOADED, LevelLoaderConstants.TOYS);
		Application.LoadLevel (LevelLoaderConstants.LOADING);
	}

	public void playToyPrizes ()
	{
		PlayerPrefs.SetString (LevelLoaderConstants.LEVELTOLOAD, LevelLoaderConstants.TOYSPRIZES);
		PlayerPrefs.SetString (LevelLoaderConstants.LASTLEVELLOADED, LevelLoaderConstants.TOYSPRIZES);
		Application.LoadLevel (LevelLoaderConstants.LOADING);
	}

	public void playCake ()
	{
		PlayerPrefs.SetString (LevelLoaderConstants.LEVELTOLOAD, LevelLoaderConstants.CAKE);
		PlayerPrefs.SetString (LevelLoaderConstants.LASTLEVELLOADED, LevelLoaderConstants.CAKE);
		Application.LoadLevel (LevelLoaderConstants.LOADING);
	}

	public void playIceCream ()
	{
		PlayerPrefs.SetString (LevelLoaderConstants.LEVELTOLOAD, LevelLoaderConstants.ICECREAM);
		PlayerPrefs.SetString (LevelLoaderConstants.LASTLEVELLOADED, LevelLoaderConstants.ICECREAM);
		Application.LoadLevel (LevelLoaderConstants.LOADING);
	}

	public void playCoffee ()
	{
		PlayerPrefs.SetString (LevelLoaderConstants.LEVELTOLOAD, LevelLoaderConstants.COFFEE);
		PlayerPrefs.SetString (LevelLoaderConstants.LASTLEVELLOADED, LevelLoaderConstants.COFFEE);
		Application.LoadLevel (LevelLoaderConstants.LOADING);
	}

	public void playMercchandise ()
	{
		PlayerPrefs.SetString (LevelLoaderConstants.LEVELTOLOAD, LevelLoaderConstants.MERCHANDISE);
		PlayerPrefs.SetString (LevelLoaderConstants.LASTLEVELLOADED, LevelLoaderConstants.MERCHANDISE);
		Application.LoadLevel (LevelLoaderConstants.LOADING);
	}

	public void playWeight ()
	{
		PlayerPrefs.SetString (LevelLoaderConstants.LEVELTOLOAD, LevelLoaderConstants.WEIGHT);
		PlayerPrefs.SetString (LevelLoaderConstants.LASTLEVELLOADED, LevelLoaderConstants.WEIGHT);
		Application.LoadLevel (LevelLoaderConstants.LOADING);
	}
	public void playBilling ()
	{
		PlayerPrefs.SetString (LevelLoaderConstants.LEVELTOLOAD, LevelLoaderConstants.BILLING);
		PlayerPrefs.SetString (LevelLoaderConstants.LASTLEVELLOADED, LevelLoaderConstants.BILLING);
		// Unlike the other play methods, this opens BILLING directly instead of going through
		// LOADING.
		Application.LoadLevel (LevelLoaderConstants.BILLING);
	}
	/// <summary>
	/// Builds and loads the AdMob interstitial that showAdmob later shows. A load failure sends
	/// control to showAds, which moves on through the rotation.
	/// </summary>
	private void RequestAdmobInterstitial ()
	{
		string adUnitId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
		// Initialize an InterstitialAd.
		interstitial = new GoogleMobileAds.Api.InterstitialAd (adUnitId);
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder ().Build ();
		// Load the interstitial with the request.
		interstitial.LoadAd (request);
		interstitial.OnAdFailedToLoad += Interstitial_OnAdFailedToLoad;
	}

	void Interstitial_OnAdFailedToLoad (object sender, AdFailedToLoadEventArgs e)
	{
		showAds ();
	}
}
