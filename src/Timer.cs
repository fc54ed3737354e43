using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public Text timerText;
    private float timeRemaining;

    // Start is called before the first frame update
    void Start()
    {
        // Starts at 31 so the whole-second display opens at 30 and shows 0 during the final
        // second.
        timeRemaining = 31;
    }

    // Update is called once per frame
    void Update()
    {
        if (!GameLogicScript.IsGameOver)
        {
            if (timeRemaining > 0)
            {
                timeRemaining -= Time.deltaTime;
                timerText.text = ((int)timeRemaining).ToString();
            }
            else
            {
                // Ends the round on the frame after time reaches zero or below.
                GameLogicScript.IsGameOver = true;
            }
        }
    }
}
