/*
 * Handles one grid tile. Each frame it colours its sprite from its own state and the shared
 * game-over flag. On a click it either reports a hit on an active tile to GameLogicScript through
 * static fields, or sets game over and marks itself red.
 */
using UnityEngine;

public class ButtonClicked : MonoBehaviour
{
    public bool isActive = false;
    public bool turnRed = false;
    private SpriteRenderer sr;
    
    public byte posX;
    public byte posY;

    // Start is called before the first frame update
    void Start()
    {
        isActive = false;
        turnRed = false;
        sr = this.gameObject.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // After game over every tile shows white, except a tile clicked while inactive, which
        // shows red.
        if (GameLogicScript.IsGameOver)
        {
            sr.color = Color.white;
            if (turnRed)
            {
                sr.color = Color.red;
            }
        } 
        else
        {
            if (isActive)
            {
                sr.color = Color.black;
            }
            else
            {
                sr.color = Color.white;
            }
        }
    }

    private void OnMouseDown()
    {
        if (!GameLogicScript.IsGameOver)
        {
            if (isActive)
            {
                sr.color = Color.white;
                isActive = false;
                // GameLogicScript.Update reads this flag on its next frame, decrements its active
                // count, adds score and then clears the flag.
                GameLogicScript.ButtonClicked = true;

                GameLogicScript.lastBlockXAxis = posX;
                GameLogicScript.lastBlockYAxis = posY;
            }
            else
            {
                turnRed = true;
                GameLogicScript.IsGameOver = true;
            }
        }
    }
}
