using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-game interface: pause menu, lives, distance map, hints and labels.
/// </summary>
public class UI : MonoBehaviour
{
    [HideInInspector]
    public bool ControlInverted;
    [HideInInspector]
    public bool EscapeBlock;
    public GameObject PauseMenu;
    public GameObject PauseButtons;
    public GameObject PauseExits;
    public GameObject Interface;
    public Image DistanceMap;
    public Text LivesText;
    public GameObject Hint;
    public Text AModeLabel;
    public GameObject AModeHint;
    public GameObject Label;
    public Text LabelTitle;
    public Text LabelText;
    private int ObstaclesAtStart;
    private float HintTime = 3f;

    private static UI myInstance;
    public static UI Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(UI)) as UI;
            }
            return myInstance;
        }
    }

    public void SetPauseMenu(bool menu, bool buttons, bool exits)
    {
        PauseMenu.SetActive(menu);
        PauseButtons.SetActive(buttons);
        PauseExits.SetActive(exits);
    }

    public void InterfaceOn()
    {
        Interface.SetActive(true);
    }

    public void DistanceMapStart()
    {
        ObstaclesAtStart = LevelGenerator.Instance.stupid_obstacles.Count;
        DistanceMap.fillAmount = 0f;
    }

    /// <summary>
    /// The share of the level's obstacles already let out.
    /// </summary>
    public void DistanceMapCalculate()
    {
        DistanceMap.fillAmount = 1f - (float)LevelGenerator.Instance.stupid_obstacles.Count / ObstaclesAtStart;
    }

    public void ShowCurrentLives()
    {
        LivesText.text = PlayerManager.Instance.CurrentLives.ToString();
    }

    public void HintShow(bool show)
    {
        Hint.SetActive(show);
    }

    public void HintView()
    {
        Invoke("HintHide", HintTime);
    }

    void HintHide()
    {
        HintShow(false);
    }

    public void AModeStrFunc()
    {
        AModeLabel.text = LevelsController.Instance.CurrentLevel.ToString();
    }

    public void AModeHintShow(bool show)
    {
        AModeHint.SetActive(show);
    }

    public void LabelShow(bool show, string title, string text)
    {
        Label.SetActive(show);
        LabelTitle.text = title;
        LabelText.text = text;
    }

    /// <summary>
    /// The pause button of the interface: time stops under the pause menu and its banner. EscapeBlock
    /// keeps a second pause off until ContinueClick or GameRestart clears it.
    /// </summary>
    public void PauseClick()
    {
        if (!EscapeBlock)
        {
            EscapeBlock = true;
            Time.timeScale = 0;
            SetPauseMenu(true, true, true);
            LoadScreen.Instance.ShowBanner();
        }
    }

    /// <summary>
    /// The pause menu's way back to the level.
    /// </summary>
    public void ContinueClick()
    {
        SetPauseMenu(false, false, false);
        LoadScreen.Instance.HideBanner();
        EscapeBlock = false;
        Time.timeScale = 1;
    }

    /// <summary>
    /// The pause menu's restart of the level; GameRestart hides the menu and lets time run.
    /// </summary>
    public void RestartClick()
    {
        LevelGenerator.Instance.GameRestart("Restart");
    }

    /// <summary>
    /// The pause menu's exit to the level menu, shown when the count ends. Time runs again, for
    /// the count runs on invokes.
    /// </summary>
    public void QuitToMenuClick()
    {
        Time.timeScale = 1;
        SetPauseMenu(false, false, false);
        LoadScreen.Instance.ThisIsQuitToMenu = true;
        LoadScreen.Instance.FakeLoading();
    }

    /// <summary>
    /// The pause menu's exit from the game.
    /// </summary>
    public void QuitClick()
    {
        Time.timeScale = 1;
        LoadScreen.Instance.ThisIsQuit = true;
        LoadScreen.Instance.FakeLoading();
    }
}
