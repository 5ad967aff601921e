/*
 * Pause menu: Escape shows the menu and freezes time by setting the time scale to 0, and its two
 * buttons either resume or load scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class inGameesc : MonoBehaviour
{
    public GameObject escMenu;

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            escMenu.SetActive(true);
            Time.timeScale = 0;
        }
    }

    public void ESCBT1()
    {
        escMenu.SetActive(false);
        Time.timeScale = 1;

    }


    public void ESCBT2()
    {
        SceneManager.LoadScene(0);
        // Time scale is global and outlives the scene load, so it is restored here or the loaded
        // scene would start frozen.
        Time.timeScale = 1;

    }

}
