/*
 * Starts a game from the main menu by loading the game scene.
 */
using UnityEngine;

public class MMButtonHandler : MonoBehaviour
{
    public void StartGame()
    {
        GameLogicScript.RestartGame();
    }
}
