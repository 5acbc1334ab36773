using UnityEngine;

/// <summary>
/// The turtle that hunts the player: it shoots with the level's weapon. It sits on the parent of the
/// object tagged Turtle.
/// </summary>
public class TurtleAI : MonoBehaviour
{
    public enum WeaponType
    {
        Shotgun,
        Rocket,
        FireShotgan
    }
    [HideInInspector]
    public WeaponType weaponType;
    public float ShotInterval;

    private static TurtleAI myInstance;
    public static TurtleAI Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(TurtleAI)) as TurtleAI;
            }
            return myInstance;
        }
    }

    public void TurtleResume()
    {
        if (!IsInvoking("Shot")) InvokeRepeating("Shot", ShotInterval, ShotInterval);
    }

    public void TurtlePause()
    {
        CancelInvoke("Shot");
    }

    /// <summary>
    /// While it shoots, the next shot is a full interval away. Its height is PlayerManager's, which
    /// puts the character played back in its starting lane.
    /// </summary>
    public void RestartTurtle()
    {
        if (IsInvoking("Shot"))
        {
            CancelInvoke("Shot");
            InvokeRepeating("Shot", ShotInterval, ShotInterval);
        }
    }

    void Shot()
    {
        LevelGenerator.Instance.GenerateBulletObstacles();
    }
}
