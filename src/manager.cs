/*
 * Runs one level's countdown, pause menu and end dialogs. Update subtracts frame time from
 * timerVal, fails the level once it reaches zero, and toggles pause on Escape. Pause and
 * LevelFailed show an interstitial ad and drop the time scale almost to zero, while the
 * scene-loading methods reset it to 1. Progress is kept in PlayerPrefs: LoadLevel is the current
 * level, LevelComp the highest unlocked one, and Tutorial is set after level 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class manager : MonoBehaviour
{
    public GameObject pauseDialog, levelFail, levelComplete, steeringTex, UIControls;
    public Text timer;
    /// <summary>
    /// Seconds left, set in the Inspector; Update keeps subtracting after zero, so it can go
    /// negative.
    /// </summary>
    public float timerVal;

    private bool pause;
    /// <summary>
    /// Latches after the first failure or completion so LevelFailed runs at most once per scene
    /// load.
    /// </summary>
    private bool gameOver;
    // The time scale that Pause found, so Resume keeps a failed level or the brake prompt frozen.
    private float timeScaleBeforePause = 1.0f;
    // Use this for initialization
    void Start()
    {
        gameOver = false;
        pause = false;
    }

    // Update is called once per frame
    void Update()
    {
        timerVal -= Time.deltaTime;

        if (timerVal <= 0 && !gameOver)
        {
            LevelFailed();
            gameOver = true;
        }

        // The int cast truncates toward zero: 3.7 shows "3" and -0.5 shows "0".
        timer.text = ((int)timerVal).ToString();

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (pause)
            {
                Resume();
            }
            else
            {
                Pause();
            }
        }
    }

    public void Pause()
    {
        pause = true;
        pauseDialog.SetActive(true);
        steeringTex.GetComponent<Image>().enabled = false;
        UIControls.SetActive(false);
        HZInterstitialAd.fetch("default");
        HZInterstitialAd.show("default");
        // Must be read before the next line overwrites it.
        timeScaleBeforePause = Time.timeScale;
        Time.timeScale = 0.00000000001f;
    }

    public void Resume()
    {
        pauseDialog.SetActive(false);
        steeringTex.GetComponent<Image>().enabled = true;
        UIControls.SetActive(true);
        pause = false;
        Time.timeScale = timeScaleBeforePause;
    }

    public void Restart()
    {
        // Time.timeScale is global and survives scene loads, so it is reset before reloading.
        Time.timeScale = 1.0f;
        Application.LoadLevel(Application.loadedLevel);
    }

    public void MainMenu()
    {
        Time.timeScale = 1.0f;
        Application.LoadLevel(0);
    }

    public void NextLevel()
    {
        // With no saved key, the default 1 becomes 2; the current scene then reloads.
        PlayerPrefs.SetInt("LoadLevel", PlayerPrefs.GetInt("LoadLevel", 1) + 1);
        PlayerPrefs.Save();

        Time.timeScale = 1.0f;
        Application.LoadLevel(Application.loadedLevel);
    }

    public void LevelComplete()
    {
        print("Level Complete Dialogue!!!");
        levelComplete.SetActive(true);
        // The timer no longer fails a completed level.
        gameOver = true;
        // Opens the next level's button in the menu, and never locks one again.
        if (PlayerPrefs.GetInt("LevelComp", 1) < PlayerPrefs.GetInt("LoadLevel", 1) + 1)
        {
            PlayerPrefs.SetInt("LevelComp", PlayerPrefs.GetInt("LoadLevel", 1) + 1);
        }
        // Completing level 1 marks the tutorial as done.
        if (PlayerPrefs.GetInt("LoadLevel", 1) == 1)
        {
            PlayerPrefs.SetInt("Tutorial", 1);
        }
        PlayerPrefs.Save();
    }

    public void LevelFailed()
    {
        print("Mission Failed Dialogue!!!");
        levelFail.SetActive(true);
        HZInterstitialAd.fetch("default");
        HZInterstitialAd.show("default");
        Time.timeScale = 0.00000000001f;
    }
}
