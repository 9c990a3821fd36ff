using UnityEngine;

public class GameController : MonoBehaviour
{
    public static bool isPlayerDead;
    public static bool isGameOver;

    // A reloaded level starts a new game.
    void Awake()
    {
        isPlayerDead = false;
        isGameOver = false;
    }
}
