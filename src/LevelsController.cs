using UnityEngine;

/// <summary>
/// The level chosen, its region, and the level menu.
/// </summary>
public class LevelsController : MonoBehaviour
{
    public enum TypeLevel
    {
        FreeplayMode,
        Africa,
        SouthAmerica
    }
    public TypeLevel typeLevel;
    public int CurrentLevel;
    public GameObject LevelsMenu;
    [HideInInspector]
    public bool AllCollect;
    [HideInInspector]
    public int StarsCollectNow;
    [HideInInspector]
    public bool LevelMenuVisible;
    [HideInInspector]
    public bool MouseHandlerOn;

    private static LevelsController myInstance;
    public static LevelsController Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(LevelsController)) as LevelsController;
            }
            return myInstance;
        }
    }

    public void CheckingCurrentLevelLimit()
    {
        // LevelGenerator holds levels 1 to 20; any other level plays its default list as freeplay.
        if (CurrentLevel < 1 || CurrentLevel > 20) typeLevel = TypeLevel.FreeplayMode;
        else if (CurrentLevel <= 10) typeLevel = TypeLevel.Africa;
        else typeLevel = TypeLevel.SouthAmerica;
    }

    public void CheckingCurrentLevelStyle()
    {
        LevelGenerator.Instance.TypeLevelDefinition();
    }

    public void LevelMenu(bool show)
    {
        LevelsMenu.SetActive(show);
    }

    /// <summary>
    /// A level button of the menu: the loading screen's count then starts that level.
    /// </summary>
    public void LevelClick(int level)
    {
        if (MouseHandlerOn)
        {
            CurrentLevel = level;
            LevelMenu(false);
            MouseHandlerOn = false;
            LoadScreen.Instance.TapTextShow = false;
            LoadScreen.Instance.FakeLoading();
        }
    }
}
