using UnityEngine;

/// <summary>
/// The shot clips; they play on the AudioSource of the same object.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public AudioClip SoundShotgunShoot;
    public AudioClip SoundRocketShoot;
    public AudioClip SoundLaserShoot;

    private static AudioManager myInstance;
    public static AudioManager Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(AudioManager)) as AudioManager;
            }
            return myInstance;
        }
    }
}
