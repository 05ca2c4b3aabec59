// Stand-in for the interstitial ad network, which cannot be had here: it shows no ad and prints
// what it would do.
using UnityEngine;

public class AdsController : MonoBehaviour
{
    public static AdsController instance;

    void Awake()
    {
        MakeInstance();
    }

    void MakeInstance()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void ShowInterstitial()
    {
        Debug.Log("Ads (stand-in): an interstitial would show here");
    }

    public void RequestInterstitial()
    {
        Debug.Log("Ads (stand-in): the next interstitial is requested");
    }
}
