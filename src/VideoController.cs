/*
 * Holds the isVideoPlay flag; Instance finds the component on first use and keeps it.
 */
using UnityEngine;

public class VideoController : MonoBehaviour
{
    public bool isVideoPlay;

    private static VideoController myInstance;
    public static VideoController Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(VideoController)) as VideoController;
            }
            return myInstance;
        }
    }
}
