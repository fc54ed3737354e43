/*
 * Forwards the game-over screen's buttons to GameLogicScript's scene loads.
 */
using UnityEngine;

public class GOButtonHandler : MonoBehaviour
{
    public void Restart()
    {
        GameLogicScript.RestartGame();
    }

    public void Menu()
    {
        GameLogicScript.GameMenu();
    }
}
