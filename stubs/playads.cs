// Stand-in for the Android ad plugin, the Java class com.example.googleplayplugin.playads that
// AdmobInterstitial makes through AndroidJavaObject. No ad service is reached: an interstitial
// loads in one second of game time, and showing one prints a line and counts it.
using UnityEngine;

namespace com.example.googleplayplugin
{
    public class playads
    {
        /// <summary> Interstitials shown so far. </summary>
        public static int shown;
        string unit;
        float loadedat;

        public void playintads(string unitid)
        {
            unit = unitid;
            loadedat = Time.time + 1;
        }

        public bool isInterstitialLoaded() => unit != null && Time.time >= loadedat;

        public void displayInterstitial()
        {
            Debug.Log("Interstitial shown: " + unit);
            shown++;
            playintads(unit);
        }
    }
}
