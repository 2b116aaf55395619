/*
 * Keeps the last awakened instance in a static field and shows a "video" ad on request.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour {

    public static AdManager _adManager;
    public bool allowAd;

    void Awake()
    {
        _adManager = this;
    }

    public void WatchAd()
    {
        Advertisement.Show("video");
    }
}
