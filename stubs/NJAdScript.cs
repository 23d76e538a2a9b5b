// Stand-in of the NJAdScript ad plug-in (compiled with the game's scripts): there is no ad network here,
// so an interstitial is never ready and nothing is shown.
using UnityEngine;

public class NJAdScript : MonoBehaviour
{
    public void RequestInterstitialLoad()
    {
        Debug.Log("NJAdScript stand-in: no ad network, no interstitial loads");
    }

    public bool InterstitialReady()
    {
        return false;
    }

    public void RequestInterstitialShow()
    {
    }

    public void DestroySmartBanner()
    {
    }
}
