/*
 * On a trigger by an object whose name is in Harmful, takes one of PlayerManager's lives and
 * refreshes the lives text. At zero it sets the collide flag of the character being played and
 * passes the collider to DangerousObstacles. CollisionRestart clears both flags.
 */
using UnityEngine;

/// <summary>
/// The player's hits: each harmful obstacle takes a life, and the last one sinks the player.
/// </summary>
public class Collisions : MonoBehaviour
{
    /// <summary>
    /// Matched against object names, not tags.
    /// </summary>
    private string[] Harmful = { "Bullet", "Swarm", "Slow", "Jumper", "Stalaktit1", "Stalaktit2", "Stalaktit3", "Stalaktit4", "Stalaktit5" };

    private static Collisions myInstance;
    public static Collisions Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(Collisions)) as Collisions;
            }
            return myInstance;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Hits after lives reach 0 are ignored, so CurrentLives never goes below 0.
        if (System.Array.IndexOf(Harmful, other.name) >= 0 && PlayerManager.Instance.CurrentLives > 0)
        {
            PlayerManager.Instance.CurrentLives--;
            UI.Instance.ShowCurrentLives();
            // Only the hit that takes the last life sets a flag and calls DangerousObstacles.
            if (PlayerManager.Instance.CurrentLives == 0)
            {
                if (LevelGenerator.Instance.Character == LevelGenerator.GameCharacter.Prey) PlayerManager.Instance.isPreyCollide = true;
                // A Character that is neither Prey nor Hunter sets no flag but still reaches
                // DangerousObstacles.
                if (LevelGenerator.Instance.Character == LevelGenerator.GameCharacter.Hunter) PlayerManager.Instance.isHunterCollide = true;
                PlayerManager.Instance.DangerousObstacles(other);
            }
        }
    }

    public void CollisionRestart()
    {
        PlayerManager.Instance.isPreyCollide = false;
        PlayerManager.Instance.isHunterCollide = false;
    }
}
