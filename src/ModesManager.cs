using UnityEngine;

/// <summary>
/// Scene settings: the game mode played and the type of this build.
/// </summary>
public class ModesManager : MonoBehaviour
{
    public enum GameMode
    {
        AlexeeseMode,
        NordarenMode,
        pcPremium,
        pcFree,
        MobilePremium
    }
    public enum TypeBuild
    {
        Dev,
        MPC,
        Release
    }
    public GameMode gameMode;
    public TypeBuild typeBuild;

    private static ModesManager myInstance;
    public static ModesManager Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(ModesManager)) as ModesManager;
            }
            return myInstance;
        }
    }
}
