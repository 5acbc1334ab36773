/*
 * Drives a loading overlay that counts a fake percentage up on a timer and, at the limit, finishes
 * the intro, quits the app, returns to the level menu or restarts the level. FakeLoading picks the
 * start value, step and tick interval from the game mode and the intro or quit flags, then
 * repeatedly invokes PercentIncrease. FixedUpdate redraws the percent text and flashes the tap
 * prompt. In the intro, reaching 10 percent starts the async load of the "game" scene. Every
 * banner call goes through AdMobPlugin and does nothing unless admob is assigned.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class LoadScreen : MonoBehaviour
{
    public bool AdsOn;
    public bool isShowScreen = false;
    public bool TapTextShow = false;
    public Image FonImage;
    public Image ArtImage;
    public Button ArtButton;
    public Image ModeImage;
    public Text LoadingText;
    public Image Blackout;
    private Color col = Color.white;
    /// <summary>
    /// Alpha change per FixedUpdate while the tap prompt flashes; its sign flips at aMinLim and
    /// aMaxLim, so alpha bounces between about 0.1 and 1.2.
    /// </summary>
    private float aStep = 0.006f;
    private float aMinLim = 0.1f;
    private float aMaxLim = 1.2f;
    private float FakePercent;
    private float FakePercentStep;
    private float FakePercentTime;
    private float FakePercentLim;
	/// My Variables
	public bool ThisIsIntro=false;
	[HideInInspector]
	public bool ThisIsQuit=false;
	[HideInInspector]
	public bool ThisIsQuitToMenu=false;
	[HideInInspector]
	public GameObject admob;
	private bool TestQuit;

	/// <summary>
	/// Runs InvokeStart one frame-time later instead of at once, and turns ads off in NordarenMode
	/// before any banner is shown.
	/// </summary>
	void Start()
	{
		GetComponent<Canvas>().sortingOrder=2;
		Invoke("InvokeStart",Time.deltaTime);
		if (ModesManager.Instance.gameMode==ModesManager.GameMode.NordarenMode) { AdsOn=false; }
	}

	/// <summary>
	/// Loads the central banner and hides it straight away, so it is ready to show later; the intro
	/// starts with the overlay hidden, while other scenes start with it shown.
	/// </summary>
	void InvokeStart()
    {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Resources.UnloadUnusedAssets();
		if (!ThisIsIntro) { 
			UI.Instance.SetPauseMenu (false,false,false);
		}
		LoadCentralBanner ();
		HideBanner ();
		
		if (ThisIsIntro)
        {
            ShowingScreen(false);
        }
        if (!ThisIsIntro)
        {
            ShowingScreen(true);
        }
    }

    /// <summary>
    /// Yields once per frame until the "game" scene has finished loading asynchronously.
    /// </summary>
    IEnumerator launchLevel()
    {
        
        AsyncOperation async = Application.LoadLevelAsync(LevelName);

        while (!async.isDone)
        {
            yield return true;
        }
    }

    
    /// <summary>
    /// With the defaults, 0 rises by 1 every 0.2 s, so reaching the limit of 99 takes 99 ticks,
    /// about 19.8 s.
    /// </summary>
    public void FakeLoading()
    {
		ShowingScreen(true);
		if (!ThisIsIntro) { LoadCentralBanner (); }
		FakePercent = 0f;
		FakePercentStep = 1f;
		FakePercentTime = 0.2f;



		// On PC modes the intro ticks every 0.05 s, so its 99 ticks take about 5 s.
		if ((ModesManager.Instance.gameMode == ModesManager.GameMode.pcPremium)||(ModesManager.Instance.gameMode == ModesManager.GameMode.pcFree)) {
			if (ThisIsIntro) {FakePercentTime = 0.05f;}
		}

		if ((ModesManager.Instance.gameMode == ModesManager.GameMode.pcFree)&&(!ThisIsIntro)) { // Free
			FakePercentTime = 0.05f;
			if ((LevelsController.Instance.CurrentLevel>=MyAds.Instance.MyAdsLevelLimit)&&(MyAds.Instance.MyAdsType!="Premium")) {
				LoadingText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("LevelNotAvailable");
				// With AdsOff the count finishes in about 2 s; otherwise each tick waits 10 s, so
				// the unavailable-level text stays up far longer.
				if (MyAds.Instance.MyAdsType=="AdsOff") { FakePercentTime = 0.02f; } else { FakePercentTime = 10f; }
			}
			MyAds.Instance.MyAdsShow();
			
		}

		if (ModesManager.Instance.gameMode == ModesManager.GameMode.NordarenMode) {  
			if (!ThisIsIntro) {
				// Outside the intro, starting at 50 with step 2 reaches 100 after 25 ticks, about
				// 1.25 s at 0.05 s each.
				FakePercent = 50f;
				FakePercentStep = 2f;
				FakePercentTime = 0.05f;
			}
		}

		if (ModesManager.Instance.gameMode==ModesManager.GameMode.pcPremium) {  
			if (!ThisIsIntro) {
				FakePercent = 50f;
				FakePercentStep = 2f;
				FakePercentTime = 0.05f;
			}
		}
		
		if (ThisIsQuit) {
			// A quit ticks every 0.08 s, so counting from 0 takes about 7.9 s; the step and start
			// value set above still apply.
			FakePercentTime = 0.08f;
		}
		
		FakePercentLim = 99f;
		if (!ThisIsQuit)
			InvokeRepeating("PercentIncrease", FakePercentTime, FakePercentTime);
		else
		if (ThisIsQuit)
			InvokeRepeating ("PercentIncreaseQuit", FakePercentTime, FakePercentTime); 
}

    void LoadCentralBanner()
    {
        if (admob)
        {	
			AdMobPlugin.Instance.size			= AdSize.IAB_MRECT;
			AdMobPlugin.Instance.verticalPosition = AdVerticalPosition.CENTER_VERTICAL; 
			AdMobPlugin.Instance.Reconfigure ();
			AdMobPlugin.Instance.Load();
        }
    }

    void LoadPauseBanner()
    {
        if (admob)
        {
			AdMobPlugin.Instance.size			= AdSize.IAB_LEADERBOARD;
			AdMobPlugin.Instance.verticalPosition = AdVerticalPosition.CENTER_VERTICAL; 
			AdMobPlugin.Instance.Reconfigure ();
			AdMobPlugin.Instance.Load();
            AdMobPlugin.Instance.Hide();
        }
	
	}

    /// <summary>
    /// While a call is already pending, later calls are ignored, so a burst of calls loads the
    /// pause banner only once.
    /// </summary>
    public void LoadPauseBannerInvoke()
    {
        if (!IsInvoking("LoadPauseBanner"))
        {
            Invoke("LoadPauseBanner", 0.3f); 
        }
}

    public void ShowBanner()
    {
        if (admob && AdsOn)
        {
            AdMobPlugin.Instance.Show();
        }
    }
    public void HideBanner()
    {
        if (admob)
        {
            AdMobPlugin.Instance.Hide();
        }
    }

    void AppQuit()
    {
        Application.LoadLevelAsync("quit_game");
        print("Quit");
    }

    void PercentIncreaseQuit()
    {
        PercentIncrease();    
    }

    void PercentIncrease()
    {
        // The count pauses while a Unity Ads advertisement is showing and resumes afterwards.
        if (!Advertisement.isShowing)
        {    FakePercent += FakePercentStep;
        // Exact comparison; only the intro can reach this value, because it always starts at 0
        // with step 1.
        if (FakePercent == 10)
        {
            if (ThisIsIntro) StartCoroutine("launchLevel");
        }
        // Both repeating invokes are cancelled because FakeLoading starts one or the other,
        // depending on ThisIsQuit.
        if (FakePercent >= FakePercentLim)
        {
            if (IsInvoking("PercentIncrease")) CancelInvoke("PercentIncrease");
            if (IsInvoking("PercentIncreaseQuit")) CancelInvoke("PercentIncreaseQuit");

            FakePercent = 100;
            if (ThisIsIntro) print("done");
            else if (ThisIsQuit) AppQuit();
            else if (ThisIsQuitToMenu)
            {
                ShowingScreen(false);
                LevelsController.Instance.LevelMenu(true);
                LevelsController.Instance.LevelMenuVisible = true;
                UI.Instance.HintShow(false);
                UI.Instance.AModeHintShow(false);
                HideBanner();
                LevelsController.Instance.MouseHandlerOn = true;
                ThisIsQuitToMenu = false;
            }
            else if (!ThisIsIntro)
            {
                ShowingScreen(false);

				LevelsController.Instance.LevelMenuVisible = false;
				LevelsController.Instance.MouseHandlerOn = true;
			
				LevelGenerator.Instance.GameRestart("LevelStart");
				UI.Instance.HintShow(true);
				UI.Instance.HintView();
				HideBanner();
			}
			MyAds.Instance.MyAdsHide();
		}
        }
    }

    void FixedUpdate()
    {
        Flashing();
        PercentShow();
    }

    /// <summary>
    /// For pcFree past the level limit without the Premium ad type, the text is left alone so the
    /// "LevelNotAvailable" message set by FakeLoading is not overwritten.
    /// </summary>
    void PercentShow()
    {
        if (!TapTextShow && !ThisIsQuit && !ThisIsIntro)
        {
			if ((ModesManager.Instance.gameMode==ModesManager.GameMode.pcFree)&&(LevelsController.Instance.CurrentLevel>=MyAds.Instance.MyAdsLevelLimit)&&(MyAds.Instance.MyAdsType!="Premium")) {
				/// NOTHING
			} else {
            	LoadingText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("loading") +" " + FakePercent + "%";
			}
        }
        if (ThisIsIntro)
          LoadingText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("loading")+" " + FakePercent + "%";
    }

    /// <summary>
    /// The colour is written to LoadingText every FixedUpdate, so the alpha set here is applied at
    /// once; outside the tap state, alpha is held at 1.
    /// </summary>
    void Flashing()
    {
        if (TapTextShow)
        {
            col.a -= aStep;
            if (col.a <= aMinLim)
            {
                aStep = -aStep;
            }
            else
            if (col.a >= aMaxLim)
            {
                aStep = -aStep;
            }
        }
        else
        {
            col.a = 1;
            if ((TestQuit) && (Input.GetMouseButtonUp(0))) AppQuit();
        }
        if (LoadingText.enabled) LoadingText.color = col;
    }

    /// <summary>
    /// Showing never enables Blackout, but hiding disables it. The mode image is shown only in
    /// NordarenMode and only when neither the tap prompt nor the quit text is displayed.
    /// </summary>
    public void ShowingScreen(bool ShowScreen)
    {
        if (ShowScreen)
        {
            FonImage.enabled = true;
            ArtImage.enabled = true;
            ArtButton.interactable = true;
            if ((ModesManager.Instance.gameMode == ModesManager.GameMode.NordarenMode)&&(!this.TapTextShow)&&(!this.ThisIsQuit))
            {
                ModeImage.enabled = true;
            }        
			else
				ModeImage.enabled = false;

            LoadingText.enabled = true;
			if (TapTextShow) LoadingText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("tap");
			else if (ThisIsQuit) LoadingText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("quit")+"...";
			else LoadingText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("loading")+" " + FakePercent + "%";
        }
        else
        {
            FonImage.enabled = false;
            ArtImage.enabled = false;
            ArtButton.interactable = false;
            ModeImage.enabled = false;
            LoadingText.enabled = false;         
            Blackout.enabled = false;
        }
        isShowScreen = ShowScreen;
    }

    /// <summary>
    /// Acts only while the tap prompt is up; mouse input is re-enabled 0.2 s after the overlay
    /// hides.
    /// </summary>
    public void TapScreenClick()
    {
        if (TapTextShow)
        {
			ShowingScreen(false);
            Invoke("LevelsShow", 0.2f);
        }
    }

    void LevelsShow()
    {
        LevelsController.Instance.MouseHandlerOn = true;
    }

    private string LevelName="game";
	
    private static LoadScreen myInstance;
    /// <summary>
    /// Lazily finds the first LoadScreen in the scene and caches it; it returns null if none
    /// exists.
    /// </summary>
    public static LoadScreen Instance
    {
        get
        {
            if (myInstance == null)
                myInstance = FindObjectOfType(typeof(LoadScreen)) as LoadScreen;
            return myInstance;
        }
    }
}
