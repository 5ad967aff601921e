/*
 * Reads F1, F2 and F3 each frame to set the difficulty to 1, 2 or 3, hiding the bar and border at
 * level 1 and showing them at levels 2 and 3.
 */
using UnityEngine;

public class Difficulty : MonoBehaviour
{

    /// <summary>
    /// Keeps its Inspector value until a key is pressed; Timer_Switch runs its meter only when this
    /// is 2 or more.
    /// </summary>
    public int difficulty;
    public GameObject bar;
    public GameObject border;
    
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F1)) //Normal
        {
            difficulty = 1;
            bar.SetActive(false);
            border.SetActive(false);
        }
        if (Input.GetKeyDown(KeyCode.F2)) //Hard
        {
            difficulty = 2;
            bar.SetActive(true);
            border.SetActive(true);
        }
        if (Input.GetKeyDown(KeyCode.F3)) // Super Hard
        {
            difficulty = 3;
            bar.SetActive(true);
            border.SetActive(true);
        }
    }
}
