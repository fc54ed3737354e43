/*
 * Runs a round on a 4x4 grid of child tiles. Each frame it copies the tiles' states into
 * blockState and tops the active tiles back up to three at random positions. It turns a hit that a
 * tile reports through the static flags into score taken from the multiplier bar. Once IsGameOver
 * is set, it plays the second clip and loads the game-over scene after half a second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameLogicScript : MonoBehaviour
{
    /// <summary>
    /// Mirrors each child tile's isActive, indexed by row child and then tile child.
    /// </summary>
    private bool[,] blockState = new bool[4, 4];
    public static int lastBlockXAxis = -1;
    public static int lastBlockYAxis = -1;

    private int maxBlocksQnt = 3;
    private int activeBlocksQnt = 0;

    public static int Score { get; set; }
    public static bool ButtonClicked { get; set; }
    public static bool IsGameOver { get; set; }

    public MultiplierBar multiplierBar;
    public AudioSource audioSource;
    public AudioClip[] effects = new AudioClip[2];

    // Start is called before the first frame update
    void Start()
    {
        Score = 0;
        audioSource.clip = effects[0];
        ButtonClicked = false;
        IsGameOver = false;

        ParseBlockData();
    }
    void Update()
    {
        if (!IsGameOver)
        {
            // Refreshing the mirror before the fill lets a tile that was just clicked off count as
            // free.
            ParseBlockData();
            ActivateRandomBlocks();

            if (ButtonClicked)
            {
                // The count drops only after this frame's fill, so the replacement tile appears on
                // the next frame.
                activeBlocksQnt--;
                // The bar value is truncated, so a slider value of 2.7 adds 2.
                Score += (int)multiplierBar.slider.value;
                multiplierBar.IncreaseBar();
                audioSource.Play();
                ButtonClicked = !ButtonClicked;
            }
        } else
        {
            // This branch runs every frame, so checking the clip makes the game-over sound start
            // only once.
            if (audioSource.clip == effects[0])
            {
                audioSource.clip = effects[1];
                audioSource.pitch = 1.0f;
                audioSource.Play();
            }
            Invoke("SwitchToGameOverScene", 0.5f);
        }
    }

    public void ShowBlockState()
    {
        string text = "";
        for (int x = 0; x < 4; x++)
        {
            for (int y = 0; y < 4; y++)
            {
                text += "[" + x + "][" + y + "]:" + blockState[x, y].ToString() + " ";
                if (y == 3)
                {
                    text += "\n";
                }
            }
        }
        Debug.Log(text);
    }

    public void ParseBlockData()
    {
        for (int x = 0; x < 4; x++)
        {
            for (int y = 0; y < 4; y++)
            {
                // This expects four child rows, each with four children that have ButtonClicked.
                blockState[x, y] = this.transform.GetChild(x).GetChild(y).GetComponent<ButtonClicked>().isActive;
            }
        }
    }

    private void ActivateBlock(int x, int y)
    {
        activeBlocksQnt++;
        blockState[x, y] = true;
        this.transform.GetChild(x).GetChild(y).GetComponent<ButtonClicked>().isActive = true;
    }

    private void ActivateRandomBlocks()
    {
        bool failed = true;

        // This places maxBlocksQnt - activeBlocksQnt tiles, so with 2 tiles active it places one.
        for (int i = activeBlocksQnt; i < maxBlocksQnt; i++)
        {
            while (failed)
            {
                int x = Random.Range(0, 4);
                int y = Random.Range(0, 4);
                // A candidate is rejected if it is already active, or if its first index equals
                // lastBlockYAxis or its second equals lastBlockXAxis. Both start at -1, so at
                // first only occupancy matters.
                if (!blockState[x, y] && x != lastBlockYAxis && y != lastBlockXAxis)
                {
                    ActivateBlock(x, y);
                    failed = false;
                }
            }
            failed = true;
        }
    }

    public static void RestartGame()
    {
        SceneManager.LoadScene("Game");
    }

    public static void GameMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    private void SwitchToGameOverScene()
    {
        SceneManager.LoadScene("GameOver");
    }
}
