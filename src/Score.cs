using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Refreshed each frame so the shown score follows GameLogicScript.Score.
/// </summary>
public class Score : MonoBehaviour
{
    public Text scoreText;

    // Update is called once per frame
    void Update()
    {
        scoreText.text = GameLogicScript.Score.ToString();
    }
}
