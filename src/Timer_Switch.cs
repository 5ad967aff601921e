/*
 * On difficulty 2 or higher, runs a meter that drains while isPast is true and fills otherwise,
 * forcing a switch whenever it reaches either end of the slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer_Switch : MonoBehaviour
{
    public Slider bar;
    public TimeSwitch skill;
    public Difficulty diff;
    private float timer;

    // Start is called before the first frame update
    void Start()
    {
        // Starts halfway, so a maxValue of 10 gives 5.
        timer = bar.maxValue / 2;
    }

    // Update is called once per frame
    void Update()
    {
        if (diff.difficulty >= 2)
        {
            if (skill.isPast)
            {
                timer -= 1 * Time.deltaTime;
            }
            else
            {
                timer += 1 * Time.deltaTime;
            }

            bar.value = timer;
            // Reading back the slider clamps the timer to the slider's range, so it cannot run
            // past either end.
            timer = bar.value;
            if (bar.value >= bar.maxValue)
            {
                skill.Switch();
            }
            if (bar.value <= bar.minValue)
            {
                skill.Switch();
            }
        }
    }
}
