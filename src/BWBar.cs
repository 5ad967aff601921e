/*
 * Drives a UI slider: SetMaxBar fixes its range and starts it halfway, and SetBar moves it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BWBar : MonoBehaviour
{
    public Slider slider;


    public void SetMaxBar(int black)
    {
        slider.maxValue = black;
        // Integer division, so a maximum of 7 starts the bar at 3.
        black = black / 2;
        slider.value = black;
    }

    public void SetBar(int black)
    {
        slider.value = black;
    }


}
