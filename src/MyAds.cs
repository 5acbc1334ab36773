using UnityEngine;

/// <summary>
/// The game's own ad of the free PC build, shown on the loading screen.
/// </summary>
public class MyAds : MonoBehaviour
{
    /// <summary>
    /// The first level the free build does not open.
    /// </summary>
    public int MyAdsLevelLimit;
    public string MyAdsType;
    public GameObject MyAdsImage;

    private static MyAds myInstance;
    public static MyAds Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(MyAds)) as MyAds;
            }
            return myInstance;
        }
    }

    public void MyAdsShow()
    {
        if (MyAdsType != "AdsOff" && MyAdsType != "Premium") MyAdsImage.SetActive(true);
    }

    public void MyAdsHide()
    {
        MyAdsImage.SetActive(false);
    }
}
