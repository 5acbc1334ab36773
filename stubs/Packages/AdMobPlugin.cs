// Stand-in for the AdMob banner plug-in (an ad service, not rebuilt and not its code): it fetches
// no ad and keeps what it was told, so a run can see the banner's state.
using UnityEngine;

public enum AdSize
{
    IAB_MRECT,
    IAB_LEADERBOARD
}

public enum AdVerticalPosition
{
    CENTER_VERTICAL
}

public class AdMobPlugin : MonoBehaviour
{
    public AdSize size;
    public AdVerticalPosition verticalPosition;
    [HideInInspector]
    public AdSize configuredSize;
    [HideInInspector]
    public AdVerticalPosition configuredPosition;
    [HideInInspector]
    public bool loaded;
    [HideInInspector]
    public bool shown;

    private static AdMobPlugin myInstance;
    public static AdMobPlugin Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(AdMobPlugin)) as AdMobPlugin;
            }
            return myInstance;
        }
    }

    /// <summary>A new size or position needs a new load.</summary>
    public void Reconfigure()
    {
        configuredSize = size;
        configuredPosition = verticalPosition;
        loaded = false;
    }

    public void Load()
    {
        loaded = true;
    }

    public void Show()
    {
        shown = true;
    }

    public void Hide()
    {
        shown = false;
    }
}
