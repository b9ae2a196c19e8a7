/*
 * Loads an interstitial ad through an Android Java object when the component wakes, then polls
 * each frame and displays it once it has loaded.
 */
using System;
using UnityEngine;

[Serializable]
public class AdmobInterstitial : MonoBehaviour
{
    [NonSerialized] private static AdmobInterstitial s_Controller;

    [NonSerialized] private static AndroidJavaObject jo;
    [NonSerialized] private static int iTime = 0;

    // Interstitial Ad Unit ID
    [NonSerialized] public static string InterUnit_Id = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    public bool bol_ = true;
    
    public void Awake() 
    {
        s_Controller = this;
        jo = new AndroidJavaObject("com.example.googleplayplugin.playads");
        jo.Call("playintads", InterUnit_Id);
    }

    public void Update()
    {
        // The Java load check runs every frame, even after display; clearing bol_ first limits
        // display to once until bol_ is set true again.
        if (jo.Call<bool>("isInterstitialLoaded") && bol_) {
            bol_ = false;
            jo.Call("displayInterstitial");
        }
    }
}
