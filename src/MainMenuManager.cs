/*
 * Runs the main menu of a Unity game: on start it reads saved progress and sound settings from
 * PlayerPrefs to show which level buttons are unlocked and whether audio is muted, then it answers
 * UI button events. Menu panels are switched by setting booleans on the canvas Animator ("quit",
 * "levels", "help", "loading"), and private flags mirror those booleans so the Escape key can
 * close whichever panel is open. Each level button stores its level number under "LoadLevel" and
 * then loads scene index 1, which is left to read that key.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour
{
    /// <summary>
    /// These flags mirror the Animator booleans of the same purpose; Update reads them to decide
    /// what Escape closes, so any new way of opening a panel must set its flag too.
    /// </summary>
    private bool quit;
    private bool helpBool;
    private bool levels;

    /// <summary>
    /// The Animator on this object is fetched once in Start, so every button handler depends on
    /// Start having run first.
    /// </summary>
    public GameObject CanvasMain;
    public AudioClip tick;

    /// <summary>
    /// Only one of soundOn and soundOff is active at a time; Start and the two sound handlers
    /// always switch them as a pair.
    /// </summary>
    public GameObject soundOn;
    public GameObject soundOff;
    public GameObject QuitDialog;
    public GameObject HelpDialog;

    public GameObject Buttons;
    public GameObject Scenes;
    /// <summary>
    /// Each level from the second to the twelfth has an Unlock and a Lock object; Start only flips
    /// the pairs for reached levels, so the rest keep the state they have in the scene.
    /// </summary>
    public GameObject SecondUnlock;
    public GameObject SecondLock;
    public GameObject ThirdUnlock;
    public GameObject ThirdLock;
    public GameObject FourthUnlock;
    public GameObject FourthLock;
    public GameObject FifthUnlock;
    public GameObject FifthLock;
    public GameObject SixthUnlock;
    public GameObject SixthLock;
    public GameObject SeventhUnlock;
    public GameObject SeventhLock;
    public GameObject EighthUnlock;
    public GameObject EighthLock;
    public GameObject NinthUnlock;
    public GameObject NinthLock;
    public GameObject TenthUnlock;
    public GameObject TenthLock;
    public GameObject EleventhUnlock;
    public GameObject EleventhLock;
    public GameObject TwelfthUnlock;
    public GameObject TwelfthLock;

    /// <summary>
    /// Cached Animator from CanvasMain, used by every panel and loading transition.
    /// </summary>
    Animator anim;

    // Use this for initialization
    private void Start()
    {
        // timeScale stays the same across scene loads, so it is set back to normal speed here
        // before the menu animates.
        Time.timeScale = 1;

        anim = CanvasMain.GetComponent<Animator>();

        // "LevelComp" defaults to 1, and level N is unlocked when the value is greater than N
        // minus 1; for example, a saved value of 4 unlocks the second, third and fourth levels,
        // and leaves the fifth to twelfth as they are in the scene.
        if(PlayerPrefs.GetInt("LevelComp", 1)>1)
        {
            SecondUnlock.SetActive(true);
            SecondLock.SetActive(false);
        }
        if (PlayerPrefs.GetInt("LevelComp", 1) > 2)
        {
            ThirdLock.SetActive(false);
            ThirdUnlock.SetActive(true);
        }
        if (PlayerPrefs.GetInt("LevelComp", 1) > 3)
        {
            FourthLock.SetActive(false);
            FourthUnlock.SetActive(true);
        }
        if (PlayerPrefs.GetInt("LevelComp", 1) > 4)
        {
            FifthLock.SetActive(false);
            FifthUnlock.SetActive(true);
        }
        if (PlayerPrefs.GetInt("LevelComp", 1) > 5)
        {
            SixthLock.SetActive(false);
            SixthUnlock.SetActive(true);
        }
        if (PlayerPrefs.GetInt("LevelComp", 1) > 6)
        {
            SeventhLock.SetActive(false);
            SeventhUnlock.SetActive(true);
        }
        if (PlayerPrefs.GetInt("LevelComp", 1) > 7)
        {
            EighthLock.SetActive(false);
            EighthUnlock.SetActive(true);
        }
        if (PlayerPrefs.GetInt("LevelComp", 1) > 8)
        {
            NinthLock.SetActive(false);
            NinthUnlock.SetActive(true);
        }
        if (PlayerPrefs.GetInt("LevelComp", 1) > 9)
        {
            TenthLock.SetActive(false);
            TenthUnlock.SetActive(true);
        }
        if (PlayerPrefs.GetInt("LevelComp", 1) > 10)
        {
            EleventhLock.SetActive(false);
            EleventhUnlock.SetActive(true);
        }
        if (PlayerPrefs.GetInt("LevelComp", 1) > 11)
        {
            TwelfthLock.SetActive(false);
            TwelfthUnlock.SetActive(true);
        }

        // A saved "sound" of 0 means muted, and any other value, including the default 1, means
        // sound on; AudioListener.volume applies the setting to all audio in the scene.
        if (PlayerPrefs.GetInt("sound", 1) == 0)
        { 
            soundOff.SetActive(true);
            soundOn.SetActive(false);
            AudioListener.volume = 0;
        }
        else
        {
            soundOff.SetActive(false);
            soundOn.SetActive(true);
            AudioListener.volume = 1;
        }

        // Logs the saved "level" value to the console for debugging only; nothing here depends on
        // it.
        print(PlayerPrefs.GetInt("level", 0));
    }

    // Update is called once per frame
    private void Update()
    {
        // Escape closes the level panel first, then the help panel, and only when neither is open
        // does it toggle the quit dialog.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (levels)
            {
                backLevels();
            }
            else if (helpBool)
            {
                backHelp();
            }
            else
            {
                // The tick plays before the toggle, so each Escape press on the quit dialog is
                // heard whether it opens or closes the dialog.
                GetComponent<AudioSource>().PlayOneShot(tick);
                if (quit)
                {
                    quit = false;
                    anim.SetBool("quit", false);
                }
                else
                {
                    quit = true;
                    anim.SetBool("quit", true);
                }

                print(quit);
            }
        }
    }

    /// <summary>
    /// Opens an external store page and plays no tick, unlike the other handlers.
    /// </summary>
    public void TryThis()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.vehicles.trans.big.truck");
    }

    /// <summary>
    /// Closes the quit dialog and clears the flag, so the next Escape opens it again instead of
    /// closing it.
    /// </summary>
    public void No()
    {
        GetComponent<AudioSource>().PlayOneShot(tick);

        quit = false;
        anim.SetBool("quit", false);
    }

    /// <summary>
    /// Application.Quit takes effect only in a built player, not in the editor.
    /// </summary>
    public void Yes()
    {
        GetComponent<AudioSource>().PlayOneShot(tick);

        Application.Quit();
    }

    /// <summary>
    /// Runs when the visible "on" button is pressed: it shows the "off" button, saves 0 and mutes
    /// all audio. The tick starts before the volume drops to 0, so it may be cut off.
    /// </summary>
    public void soundOnM()
    {
        GetComponent<AudioSource>().PlayOneShot(tick);

        soundOff.SetActive(true);
        soundOn.SetActive(false);
        PlayerPrefs.SetInt("sound", 0);
        PlayerPrefs.Save();
        AudioListener.volume = 0;
    }

    /// <summary>
    /// Reverses soundOnM, saving 1 so that Start restores audible sound on the next launch.
    /// </summary>
    public void soundOffM()
    {
        GetComponent<AudioSource>().PlayOneShot(tick);

        soundOff.SetActive(false);
        soundOn.SetActive(true);
        PlayerPrefs.SetInt("sound", 1);
        PlayerPrefs.Save();
        AudioListener.volume = 1f;
    }

    /// <summary>
    /// Opens the level select panel; Escape or backLevels closes it.
    /// </summary>
    public void play()
    {
        GetComponent<AudioSource>().PlayOneShot(tick);

        levels = true;
        anim.SetBool("levels", true);
    }

    /// <summary>
    /// Also called from Update on Escape, so it must keep clearing both the Animator bool and the
    /// flag.
    /// </summary>
    public void backLevels()
    {
        GetComponent<AudioSource>().PlayOneShot(tick);

        anim.SetBool("levels", false);
        levels = false;
    }

    /// <summary>
    /// Opens the help panel; Escape routes to backHelp while helpBool is true.
    /// </summary>
    public void help()
    {
        GetComponent<AudioSource>().PlayOneShot(tick);
        
        helpBool = true;
        anim.SetBool("help", true);
    }

    public void backHelp()
    {
        GetComponent<AudioSource>().PlayOneShot(tick);
        
        anim.SetBool("help", false);
        helpBool = false;
    }

    /// <summary>
    /// Plays the tick, then opens an external store page in the browser.
    /// </summary>
    public void more()
    {
        GetComponent<AudioSource>().PlayOneShot(tick);

        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }

    #region Levels

    /// <summary>
    /// Starts the loading animation first, then saves the chosen level so the next scene can read
    /// it, then starts the asynchronous load.
    /// </summary>
    public void Level1()
    {
        anim.SetBool("loading", true);

        PlayerPrefs.SetInt("LoadLevel", 1);
        // Save writes the value to disk before the scene change, so the chosen level is stored
        // even if the load is interrupted.
        PlayerPrefs.Save();

        GetComponent<AudioSource>().PlayOneShot(tick);
        // Every level button loads the same scene, build index 1; only the stored "LoadLevel"
        // value tells the levels apart.
        Application.LoadLevelAsync(1);
    }

    /// <summary>
    /// Same sequence as Level1, with 2 stored under "LoadLevel".
    /// </summary>
    public void Level2()
    {
        anim.SetBool("loading", true);

        PlayerPrefs.SetInt("LoadLevel", 2);
        PlayerPrefs.Save();

        GetComponent<AudioSource>().PlayOneShot(tick);
        Application.LoadLevelAsync(1);
    }

    public void Level3()
    {
        anim.SetBool("loading", true);

        PlayerPrefs.SetInt("LoadLevel", 3);
        PlayerPrefs.Save();

        GetComponent<AudioSource>().PlayOneShot(tick);
        Application.LoadLevelAsync(1);
    }

    public void Level4()
    {
        anim.SetBool("loading", true);

        PlayerPrefs.SetInt("LoadLevel", 4);
        PlayerPrefs.Save();

        GetComponent<AudioSource>().PlayOneShot(tick);
        Application.LoadLevelAsync(1);
    }

    public void Level5()
    {
        anim.SetBool("loading", true);

        PlayerPrefs.SetInt("LoadLevel", 5);
        PlayerPrefs.Save();

        GetComponent<AudioSource>().PlayOneShot(tick);
        Application.LoadLevelAsync(1);
    }

    public void Level6()
    {
        anim.SetBool("loading", true);

        PlayerPrefs.SetInt("LoadLevel", 6);
        PlayerPrefs.Save();

        GetComponent<AudioSource>().PlayOneShot(tick);
        Application.LoadLevelAsync(1);
    }

    public void Level7()
    {
        anim.SetBool("loading", true);

        PlayerPrefs.SetInt("LoadLevel", 7);
        PlayerPrefs.Save();

        GetComponent<AudioSource>().PlayOneShot(tick);
        Application.LoadLevelAsync(1);
    }

    public void Level8()
    {
        anim.SetBool("loading", true);

        PlayerPrefs.SetInt("LoadLevel", 8);
        PlayerPrefs.Save();

        GetComponent<AudioSource>().PlayOneShot(tick);
        Application.LoadLevelAsync(1);
    }

    public void Level9()
    {
        anim.SetBool("loading", true);

        PlayerPrefs.SetInt("LoadLevel", 9);
        PlayerPrefs.Save();

        GetComponent<AudioSource>().PlayOneShot(tick);
        Application.LoadLevelAsync(1);
    }

    public void Level10()
    {
        anim.SetBool("loading", true);

        PlayerPrefs.SetInt("LoadLevel", 10);
        PlayerPrefs.Save();

        GetComponent<AudioSource>().PlayOneShot(tick);
        Application.LoadLevelAsync(1);
    }

    public void Level11()
    {
        anim.SetBool("loading", true);

        PlayerPrefs.SetInt("LoadLevel", 11);
        PlayerPrefs.Save();

        GetComponent<AudioSource>().PlayOneShot(tick);
        Application.LoadLevelAsync(1);
    }

    /// <summary>
    /// Highest level handler; its value 12 matches the twelfth Unlock and Lock pair, which Start
    /// unlocks when "LevelComp" is above 11.
    /// </summary>
    public void Level12()
    {
        anim.SetBool("loading", true);

        PlayerPrefs.SetInt("LoadLevel", 12);
        PlayerPrefs.Save();

        GetComponent<AudioSource>().PlayOneShot(tick);
        Application.LoadLevelAsync(1);
    }
    #endregion
}
