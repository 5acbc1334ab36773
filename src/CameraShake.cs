using UnityEngine;

/// <summary>
/// Nothing starts an earthquake yet: it only holds the flag.
/// </summary>
public class CameraShake : MonoBehaviour
{
    public bool EarthquakeNow;

    private static CameraShake myInstance;
    public static CameraShake Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(CameraShake)) as CameraShake;
            }
            return myInstance;
        }
    }
}
