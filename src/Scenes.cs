/*
 * Builds whichever of the three scenes SceneManager names, creating each object and setting the
 * script fields that link them; any other name adds nothing. Buttons are made through AddButton,
 * and their object names are what Play's one-word command and Draw's button list use.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the three scenes in code, with the objects and fields that Unity's scene files would hold.
/// </summary>
public static class Scenes
{
    public static void Build(string name)
    {
        if (name == "MainMenu")
        {
            AddButton("Start", new GameObject("Menu").AddComponent<MMButtonHandler>().StartGame);
        }
        else if (name == "Game")
        {
            GameObject grid = new GameObject("Grid");
            GameLogicScript logic = grid.AddComponent<GameLogicScript>();
            logic.audioSource = grid.AddComponent<AudioSource>();
            // These clip names are the lines the tests count as sounds, "hit" and "end".
            logic.effects = new AudioClip[] { new AudioClip { name = "hit" }, new AudioClip { name = "end" } };
            // A row runs across the screen, so a tile's index within its row is its X.
            for (int r = 0; r < 4; r++)
            {
                GameObject row = new GameObject("Row" + r);
                row.transform.SetParent(grid.transform);
                for (int c = 0; c < 4; c++)
                {
                    // Names put the column first, so Tile21 is X 2, Y 1.
                    GameObject tile = new GameObject("Tile" + c + r);
                    tile.transform.SetParent(row.transform);
                    tile.AddComponent<SpriteRenderer>();
                    ButtonClicked button = tile.AddComponent<ButtonClicked>();
                    button.posX = (byte)c;
                    button.posY = (byte)r;
                }
            }
            GameObject bar = new GameObject("Bar");
            logic.multiplierBar = bar.AddComponent<MultiplierBar>();
            // With maxValue 3 and minValue left at 0, the slider keeps its value between 0 and 3.
            logic.multiplierBar.slider = bar.AddComponent<Slider>();
            logic.multiplierBar.slider.maxValue = 3;
            GameObject timer = new GameObject("Timer");
            // Each script's Text is on the same object, so Draw prints the object's name, Timer or
            // Score, before the text.
            timer.AddComponent<Timer>().timerText = timer.AddComponent<Text>();
            GameObject score = new GameObject("Score");
            score.AddComponent<Score>().scoreText = score.AddComponent<Text>();
        }
        else if (name == "GameOver")
        {
            GameObject score = new GameObject("Score");
            score.AddComponent<Text>();
            score.AddComponent<ScoreValueScript>();
            GOButtonHandler handler = new GameObject("Buttons").AddComponent<GOButtonHandler>();
            AddButton("Restart", handler.Restart);
            AddButton("Menu", handler.Menu);
        }
    }

    private static void AddButton(string name, UnityAction call)
    {
        // Each call makes a new object, so a repeated name would leave Find returning only the
        // first one made.
        new GameObject(name).AddComponent<Button>().onClick.AddListener(call);
    }
}
