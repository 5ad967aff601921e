/*
 * Toggles the level between a light and a dark set of objects when Q is pressed, with a cooldown
 * of timeLimit seconds. Switch swaps which set is active, places the matching mask at the relevant
 * player, plays its timeline and a sound, and flips isPast. Timer_Switch reads isPast, and it
 * decides which way the next swap goes. Start fills the cooldown so the first switch is available
 * at once.
 */
using UnityEngine;
using UnityEngine.Playables;

public class TimeSwitch : MonoBehaviour
{

    [Header("Player")]
    public GameObject PlayerL;
    public GameObject PlayerB;

    [Space]
    [Header("Scene Light & Dark Object")]
    public GameObject LightSceneObject;
    public GameObject DarkSceneObject;

    [Space]
    [Header("Animation")]
    public PlayableDirector WarpIn;
    public GameObject MaskIn;
    public PlayableDirector WarpOut;
    public GameObject MaskOut;

    [Space]
    [Header("Skill")]
    public float timeLimit;
    private float time;
    public bool isPast;
    public AudioSource SwitchSound;

    // Start is called before the first frame update
    void Start()
    {
        time = timeLimit;
    }

    // Update is called once per frame
    void Update()
    {
        // The counter rises with frame time until it reaches timeLimit; Q then switches and
        // restarts it at 0, so with timeLimit 2, Q works again two seconds later.
        if (time >= timeLimit)
        {
            if (Input.GetKeyDown(KeyCode.Q))
            {
                Switch();
                time = 0;
            }
        }

        else
        {
            time += 1 * Time.deltaTime;
        }
    }

    /// <summary>
    /// Public so Timer_Switch can force a swap; such calls skip the cooldown and do not reset it.
    /// </summary>
    public void Switch()
    {
        if (!isPast)
        {
            DarkSceneObject.SetActive(true);
            LightSceneObject.SetActive(false);
            MaskIn.SetActive(true);
            // Going to the dark side the mask appears at PlayerL, and coming back it appears at
            // PlayerB.
            MaskIn.transform.position = PlayerL.transform.position;
            WarpIn.Play();

            isPast = true;
            // The other transition's mask is hidden, so only the latest one stays shown.
            MaskOut.SetActive(false);
        }
        else
        {
            LightSceneObject.SetActive(true);
            DarkSceneObject.SetActive(false);
            MaskOut.SetActive(true);
            MaskOut.transform.position = PlayerB.transform.position;
            WarpOut.Play();

            isPast = false;
            MaskIn.SetActive(false);
        }
        SwitchSound.Play();
    }
}
