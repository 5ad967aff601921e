/*
 * Menu button handlers: load scene 1 to start, scene 0 to go back, scene 4 for the normal mode, or
 * quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public void StartBT()
    {
        SceneManager.LoadScene(1);
    }

    public void ExitBT()
    {
        Application.Quit();
    }

    public void BackBT1()
    {
        SceneManager.LoadScene(0);
    }

    public void NormalBT()
    {
        SceneManager.LoadScene(4);
    }

}
