using UnityEngine;

public class GUIHANDLER : MonoBehaviour
{
    public GameObject levelfailedpanel;

    public void LevelFailed()
    {
        levelfailedpanel.SetActive(true);
        // AdmobInterstitial shows an interstitial when this flag is 1.
        PlayerPrefs.SetInt("AdmobCall", 1);
    }
}
