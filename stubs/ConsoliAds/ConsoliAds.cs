// Stand-in for the ConsoliAds ad service: a scene object that records the ad calls and shows no ad.
using System.Collections.Generic;
using UnityEngine;

public class ConsoliAds : MonoBehaviour
{
    public static ConsoliAds Instance;
    public List<string> calls = new List<string>();

    // The first one is kept across scene loads, as the ad service is.
    void Awake()
    {
        if (Instance)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ShowInterstitial(int placement)
    {
        Record("interstitial " + placement);
    }

    public void ShowBanner(int placement)
    {
        Record("banner " + placement);
    }

    public void HideBanner()
    {
        Record("hide banner");
    }

    void Record(string call)
    {
        calls.Add(call);
        Debug.Log("Ad requested: " + call);
    }
}
