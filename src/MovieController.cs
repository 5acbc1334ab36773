/*
 * Plays the intro movie on this object's mesh two seconds after start and, for the intro, then
 * opens the shared LoadScreen and starts its fake loading once the movie has run.
 */
using UnityEngine;

public class MovieController : MonoBehaviour
{
    public bool ThisIsIntro;
    public MovieTexture IntroMovie;
    public GameObject MainCamera;
    private Color OrangeColor = new Color(0.882f, 0.533f, 0f, 0.02f);
    private float InvokeTimer = 2f;

    void Start()
    {

        
        Invoke("PlayIntro", InvokeTimer);
        if ((ThisIsIntro) && (!IsInvoking("StartFakeLoadingIntro")))
            Invoke("StartFakeLoadingIntro", InvokeTimer+IntroMovie.duration);
        
        // Runs only if the call above did not schedule StartFakeLoadingIntro, falling back to four
        // seconds after playback starts.
        if ((ThisIsIntro) && (!IsInvoking("StartFakeLoadingIntro")))
            Invoke("StartFakeLoadingIntro", InvokeTimer+4);
        
    }

    void PlayIntro()
    {
        GetComponent<MeshRenderer>().material.mainTexture = IntroMovie;
        IntroMovie.Play();
        MainCamera.GetComponent<AudioSource>().clip = IntroMovie.audioClip;
        MainCamera.GetComponent<AudioSource>().Play();
        // The orange background is almost fully transparent (alpha 0.02).
        MainCamera.GetComponent<Camera>().backgroundColor = OrangeColor;
    }

    void StartFakeLoadingIntro()
    {
        LoadScreen.Instance.ShowingScreen(true);
        LoadScreen.Instance.FakeLoading();
    }
}
