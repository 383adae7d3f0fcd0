// Stand-in for the ad service (an outside service, not rebuilt): prints and records whether the ad
// shows.
using UnityEngine;

public static class adControl
{
    public static bool isShowing;

    public static void iniAdControl()
    {
        Debug.Log("ad: ready");
    }

    public static void showAd()
    {
        isShowing = true;
        Debug.Log("ad: shown");
    }

    public static void hideAd()
    {
        isShowing = false;
        Debug.Log("ad: hidden");
    }
}
