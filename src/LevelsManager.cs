/*
 * Reads the saved "LoadLevel" number from PlayerPrefs at Start, enables the matching passenger and
 * stop groups, and gives GManTimer that level's timer value. Level N uses index N-1 in all three
 * arrays. Once the level is running, any script that sets the static DropTarget makes Update
 * enable the second child of the current level's stop object, then clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelsManager : MonoBehaviour {

    public GameObject tutorial;
    public GameObject tutorialArrow2;

    public GameObject[] LevelPassengers;

    public GameObject[] LevelStops;

    /// <summary>
    /// Static, so every instance shares it and it keeps its value across scene loads. Start clears
    /// it so a value left from an earlier run does not fire at once.
    /// </summary>
    public static bool DropTarget;

    public manager GManTimer;

    /// <summary>
    /// Lined up with LevelPassengers and LevelStops: entry N-1 holds the timer value for level N.
    /// </summary>
    public float[] timerValues;

    // Use this for initialization
    void Start () {

        DropTarget = false;

        // A missing key reads as 1, so a new player starts at level 1. A saved value outside 1 to
        // 12 matches no branch and nothing is enabled.
        if (PlayerPrefs.GetInt("LoadLevel",1) == 1)
        {
            LevelPassengers[0].SetActive(true);
            LevelStops[0].SetActive(true);
            GManTimer.timerVal = timerValues[0];
            // "Tutorial" defaults to 0, so the tutorial objects show until something saves that
            // key as 1.
            if (PlayerPrefs.GetInt("Tutorial", 0) != 1)
            {
                tutorial.SetActive(true);
                tutorialArrow2.SetActive(true);
            }
        }

        if (PlayerPrefs.GetInt("LoadLevel", 1) == 2)
        {
            LevelPassengers[1].SetActive(true);
            LevelStops[1].SetActive(true);
            GManTimer.timerVal = timerValues[1];
        }

        if (PlayerPrefs.GetInt("LoadLevel", 1) == 3)
        {
            LevelPassengers[2].SetActive(true);
            LevelStops[2].SetActive(true);
            GManTimer.timerVal = timerValues[2];
        }


        if (PlayerPrefs.GetInt("LoadLevel", 1) == 4)
        {
            LevelPassengers[3].SetActive(true);
            LevelStops[3].SetActive(true);
            GManTimer.timerVal = timerValues[3];
        }

        if (PlayerPrefs.GetInt("LoadLevel", 1) == 5)
        {
            LevelPassengers[4].SetActive(true);
            LevelStops[4].SetActive(true);
            GManTimer.timerVal = timerValues[4];
        }

        if (PlayerPrefs.GetInt("LoadLevel", 1) == 6)
        {
            LevelPassengers[5].SetActive(true);
            LevelStops[5].SetActive(true);
            GManTimer.timerVal = timerValues[5];
        }


        if (PlayerPrefs.GetInt("LoadLevel", 1) == 7)
        {
            LevelPassengers[6].SetActive(true);
            LevelStops[6].SetActive(true);
            GManTimer.timerVal = timerValues[6];
        }

        if (PlayerPrefs.GetInt("LoadLevel", 1) == 8)
        {
            LevelPassengers[7].SetActive(true);
            LevelStops[7].SetActive(true);
            GManTimer.timerVal = timerValues[7];
        }

        if (PlayerPrefs.GetInt("LoadLevel", 1) == 9)
        {
            LevelPassengers[8].SetActive(true);
            LevelStops[8].SetActive(true);
            GManTimer.timerVal = timerValues[8];
        }

        if (PlayerPrefs.GetInt("LoadLevel", 1) == 10)
        {
            LevelPassengers[9].SetActive(true);
            LevelStops[9].SetActive(true);
            GManTimer.timerVal = timerValues[9];
        }

        if (PlayerPrefs.GetInt("LoadLevel", 1) == 11)
        {
            LevelPassengers[10].SetActive(true);
            LevelStops[10].SetActive(true);
            GManTimer.timerVal = timerValues[10];
        }

        if (PlayerPrefs.GetInt("LoadLevel", 1) == 12)
        {
            LevelPassengers[11].SetActive(true);
            LevelStops[11].SetActive(true);
            GManTimer.timerVal = timerValues[11];
        }


    }

    // Update is called once per frame
    void Update () {

		if (DropTarget)
        {
            // Level 3 reads index 2. GetChild(1) is the second child, which must exist or the call
            // throws.
            LevelStops[PlayerPrefs.GetInt("LoadLevel", 1)-1].transform.GetChild(1).gameObject.SetActive(true);
            // Clearing the flag stops this from running again on every frame.
            DropTarget = false;
        }
        
	}



}
