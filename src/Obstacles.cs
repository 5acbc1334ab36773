using UnityEngine;

/// <summary>
/// An obstacle of the level lists, or a bullet. An obstacle let out goes back once it has scrolled
/// past the left edge of the level, and the next one comes.
/// </summary>
public class Obstacles : MonoBehaviour
{
    private bool LetOut;

    /// <summary>
    /// Switches on again what GameRestart and SleepGameObject switched off.
    /// </summary>
    public void ActivateChild()
    {
        gameObject.SetActive(true);
        Activate(transform);
        LetOut = true;
    }

    private void Activate(Transform part)
    {
        if (part.GetComponent<Collider>()) part.GetComponent<Collider>().enabled = true;
        if (part.GetComponent<Renderer>()) part.GetComponent<Renderer>().enabled = true;
        for (int ii = 0; ii < part.childCount; ii++)
        {
            Activate(part.GetChild(ii));
        }
    }

    void Update()
    {
        // The left edge mirrors the Spawner, where the obstacles come in.
        if (LetOut && tag != "Bullet" && transform.position.x < -LevelGenerator.Instance.Spawner.position.x)
        {
            LetOut = false;
            LevelGenerator.Instance.SleepGameObject(gameObject);
            LevelGenerator.Instance.GenerateStupidObstacles();
        }
    }
}
