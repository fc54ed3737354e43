/*
 * Drives a UI slider that acts as the score multiplier. It decays by 0.1 every 0.05 seconds and
 * rises by 0.5 on each IncreaseBar call, with Slider clamping it to its range.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiplierBar : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        slider.value = 0;
        timer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Resetting the timer to zero drops any time beyond the interval.
        timer += Time.deltaTime;
        if (timer >= decreaseInterval)
        {
            timer = 0;
            if (slider.value >= slider.minValue)
            {
                slider.value -= decreaseValue;
            }
        }
    }

    public void IncreaseBar()
    {
        if (slider.value <= slider.maxValue)
        {
            slider.value += increaseValue;
        }
    }

    private float decreaseInterval = 0.05f;
    private float decreaseValue = 0.1f;
    private float increaseValue = 0.5f;

    public Slider slider;

    private float timer;
}
