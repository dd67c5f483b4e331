/*
 * Shows an Android interstitial ad through a Java plugin: Awake creates the plugin and starts
 * loading, and Update displays the ad after another script sets the AdmobCall pref to 1 and
 * loading has finished.
 */
using UnityEngine;

[System.Serializable]
public class AdmobInterstitial : MonoBehaviour {

	[System.NonSerialized] 
	public static string InterUnit_Id = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

	

	[System.NonSerialized]    			private static AdmobInterstitial	s_Controller = null;
	
	[System.NonSerialized]    			private static AndroidJavaObject jo;
	
	
	[System.NonSerialized]    			private static int iTime = 0;

	public bool bol_ = false;
	
	public void Awake () 
	{
		s_Controller = this;

		jo = new AndroidJavaObject("com.example.googleplayplugin.playads");
		jo.Call ("playintads", new object[] { InterUnit_Id});
	}

	public void Update()
	{

		if(PlayerPrefs.GetInt("AdmobCall") == 1)
		{
			// Clearing the pref at once turns each request into one pending display, held in bol_
			// until the ad is loaded.
			PlayerPrefs.SetInt("AdmobCall", 0);
			bol_ = true;
		}

		if(jo.Call<bool>("isInterstitialLoaded") && bol_)
		{
			bol_ = false;
			jo.Call("displayInterstitial");
		}

	}
	

}
