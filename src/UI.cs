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
    /// The pause menu's exit to the level menu, shown when the count ends.
    /// </summary>
    public void QuitToMenuClick()
    {
        LoadScreen.Instance.ThisIsQuitToMenu = true;
        LoadScreen.Instance.FakeLoading();
    }

    /// <summary>
    /// The pause menu's exit from the game.
    /// </summary>
    public void QuitClick()
    {
        LoadScreen.Instance.ThisIsQuit = true;
        LoadScreen.Instance.FakeLoading();
    }
}
