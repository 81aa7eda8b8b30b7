/*
 * Drives the menu and in-game UI buttons. It keeps a sound on/off setting in PlayerPrefs under
 * "_sound" (1 on, -1 off), mutes or unmutes every AudioSource each frame to match, and shows the
 * setting on a button sprite and, in the levelSelection and start scenes, on a text label. Button
 * handlers pass movement and firing to the GameManager singleton, toggle pause through
 * Time.timeScale and load scenes, some after a half-second delay. On levelSelection, Start shows
 * or hides two objects based on the PlayerPrefs keys "second" and "third".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UiControl : MonoBehaviour
{


    public Button soundButton;
    public Text soundText;
    public GameObject second;
    public GameObject third;

    public AudioSource[] allAudioSource;
    public Image sbutton;
    public Sprite mute;
    public Sprite loud;
    // Start is called before the first frame update
    void Start()
    {
        

            // Normalizes the stored setting: any value other than -1, including the 0 that GetInt
            // returns for a key never saved, becomes 1, so sound starts on by default.
            if (PlayerPrefs.GetInt("_sound") == -1)
            {
            PlayerPrefs.SetInt("_sound", -1);
            }
        else
        {
            PlayerPrefs.SetInt("_sound", 1);
        }

            if (PlayerPrefs.GetInt("_sound") == 1)
            {
            // soundText is written only in the levelSelection and start scenes; other scenes
            // update only the sprite.
            if (SceneManager.GetActiveScene().name == "levelSelection" || SceneManager.GetActiveScene().name == "start")
            {
                soundText.text = "Sound  On";
            }
                sbutton.sprite = loud;
            }
            else if (PlayerPrefs.GetInt("_sound") == -1)
            {
                if (SceneManager.GetActiveScene().name == "levelSelection" || SceneManager.GetActiveScene().name == "start")
                {
                    soundText.text = "Sound  Off";
                }
             sbutton.sprite = mute;
        }

        if (SceneManager.GetActiveScene().name == "levelSelection")
        {
            // Each object is shown while its key holds 0, which is also what GetInt returns before
            // the key has ever been set.
            if (PlayerPrefs.GetInt("second") == 0)
            {
                second.SetActive(true);
            }
            else
            {
                second.SetActive(false);
            }
            if (PlayerPrefs.GetInt("third") == 0)
            {
                third.SetActive(true);
            }
            else
            {
                third.SetActive(false);
            }
        }

        // Keeps the device screen from dimming or locking while this scene runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame so that AudioSources created after Start also follow the current
        // setting.
        soundOnOff();
        if (SceneManager.GetActiveScene().name == "start")
        {
            // Escape quits only on the start scene; Application.Quit does nothing in the Editor.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.Quit();
            }
        }
    }


    /// <summary>
    /// The movement handlers set the shared direction and the moving flag on GameManager; none()
    /// clears the flag and leaves the last direction in place.
    /// </summary>
    public void up()
    {
        GameManager.Instance.direction = GameManager.directionEnum.up;
        GameManager.Instance.moving = true;
    }
    public void down()
    {
        GameManager.Instance.direction = GameManager.directionEnum.down;
        GameManager.Instance.moving = true;
    }
    public void left()
    {
        GameManager.Instance.direction = GameManager.directionEnum.left;
        GameManager.Instance.moving = true;
    }
    public void right()
    {
        GameManager.Instance.direction = GameManager.directionEnum.right;
        GameManager.Instance.moving = true;
    }


    public void none()
    {
        GameManager.Instance.moving = false;
    }

    public void fire()
    {
        GameManager.Instance.GunShoot();
    }


    /// <summary>
    /// Flips the setting between 1 and -1 and updates the label and sprite at once; the muting
    /// itself follows on the next soundOnOff call from Update.
    /// </summary>
    public void sound()
    {




        if (PlayerPrefs.GetInt("_sound") == 1)
        {
            PlayerPrefs.SetInt("_sound", -1);
            if (SceneManager.GetActiveScene().name == "levelSelection" || SceneManager.GetActiveScene().name == "start")
            {
                soundText.text = "Sound  Off";
            }
            sbutton.sprite = mute;

        }
        else if (PlayerPrefs.GetInt("_sound") == -1)
        {
            PlayerPrefs.SetInt("_sound", 1);

            if (SceneManager.GetActiveScene().name == "levelSelection" || SceneManager.GetActiveScene().name == "start")
            {
                soundText.text = "Sound  On";
            }
            sbutton.sprite = loud;
        }
    }
    public void BackTOMainMenu()
    {
        // Restores normal time before waiting, because WaitForSeconds counts scaled time and would
        // never finish while the game is paused at timeScale 0.
        Time.timeScale = 1;
        StartCoroutine(bTMM());
    }

    /// <summary>
    /// Loads the start scene after 0.5 seconds of scaled time.
    /// </summary>
    IEnumerator bTMM()
    {
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("start");
    }
    public void BackToLevel()
    {
        Time.timeScale = 1;
        StartCoroutine(bTL());
    }

    IEnumerator bTL()
    {
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("levelSelection");
    }
    public void help()
    {
        StartCoroutine(h());
    }

    IEnumerator h()
    {
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("help");
    }
    public void about()
    {
        StartCoroutine(ab());
    }

    IEnumerator ab()
    {
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("about");
    }

    /// <summary>
    /// Toggles pause: a timeScale of 0 resumes with state none, and 1 pauses with state pause; any
    /// other timeScale leaves both unchanged.
    /// </summary>
    public void paused()
    {
        if (Time.timeScale == 0)
        {
            GameManager.Instance.state = GameManager.gameState.none;
            Time.timeScale = 1;
        }
        else if (Time.timeScale == 1)
        {
            GameManager.Instance.state = GameManager.gameState.pause;
            Time.timeScale = 0;
        }
    }

    public void replay()
    {
        // Reloads the active scene by build index, which restarts the current level.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void next()
    {
        // Depends on Build Settings order: the next level must sit at the following build index.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
    void soundOnOff()
    {
        // Collects all active, loaded AudioSources on every call and sets mute on each; a _sound
        // value other than 1 or -1 leaves them unchanged.
        allAudioSource = GameObject.FindObjectsOfType<AudioSource>();
        if (PlayerPrefs.GetInt("_sound") == 1)
        {
            for (int i = 0; i < allAudioSource.Length; i++)
            {
                allAudioSource[i].mute = false;
            }
        }
        else if (PlayerPrefs.GetInt("_sound") == -1)
        {
            for (int i = 0; i < allAudioSource.Length; i++)
            {
                allAudioSource[i].mute = true;
            }
        }

    }

    /// <summary>
    /// Scene names must match Build Settings exactly, including the capital L in LevelThree.
    /// </summary>
    public void firstLevel()
    {
        SceneManager.LoadScene("levelOne");
    }

    public void secondLevel()
    {
        SceneManager.LoadScene("levelTwo");
    }
    public void thirdLevel()
    {
        SceneManager.LoadScene("LevelThree");
    }
}
