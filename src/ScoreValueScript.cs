using UnityEngine;
using UnityEngine.UI;

public class ScoreValueScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Read once on load; Score keeps its value across the scene change because it is static.
        transform.GetComponent<Text>().text = GameLogicScript.Score.ToString();
    }
}
