/*
 * Drives the main menu scene. Start resets helpStatusPlay and time scale, shows a loading screen,
 * applies the saved "Sound" mute to the audio sources it finds, and jumps to level selection when
 * "NextLevelPanel" is set. Panel buttons and Escape in LateUpdate switch which of the five panels
 * is active. Level1 to Level10 store "LevelSelected" and load scene "Level1", where
 * LevelManagerScript reads the number. HelpPanelButton starts level 1 with helpStatusPlay raised.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour
{
    public GameObject mainMenuPanel, settingPanel, helpPanel, quitPanel,levelSelecionPanel;
    public GameObject LoadingPanel, mainMenuLoadingScreen;
    bool QuitIt;
    public GameObject sound;
    public Sprite SoundOn, SoundOff;

    /// <summary>
    /// Static, so it survives scene loads. Only the first menu load in a run of the app keeps the
    /// loading screen for 5 seconds; later returns from gameplay use 3.
    /// </summary>
    private static bool StartingGame = false;
    /// <summary>
    /// Read by LevelManagerScript's pause branch to show HelpPause. Start clears it, so it only
    /// holds after HelpPanelButton.
    /// </summary>
    public static bool helpStatusPlay;
    

    public AudioSource SoundSource;
    public AudioClip buttonClickSound;
    void Start()
    {
        
        helpStatusPlay = false;
        Time.timeScale = 1.0f;
        mainMenuLoadingScreen.SetActive(true);
        print(StartingGame);
        SoundSource = gameObject.GetComponent<AudioSource>();
        if (!StartingGame)
        {
            StartingGame = true;
            print(StartingGame);
            // Invoke finds the method by its name string, so renaming mainMenuLoadingScreenTurnOff
            // without updating these strings stops the loading screen from hiding.
            Invoke("mainMenuLoadingScreenTurnOff", 5);
            print(StartingGame);
        }
        else
        {
          
            Invoke("mainMenuLoadingScreenTurnOff", 3);
        }

        // FindObjectsOfType skips inactive objects, so audio sources on inactive objects keep
        // their current mute state.
        AudioSource[] audioSources=FindObjectsOfType<AudioSource>();

        // "Sound" 0 means on and 1 means off. A missing key reads 0, so sound starts on. Any other
        // value leaves both the mute state and the icon untouched.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            foreach(AudioSource audioSource in audioSources)
            {
                audioSource.mute = false;
            }
            
            sound.GetComponent<Image>().sprite = SoundOn;


        }
        else if (PlayerPrefs.GetInt("Sound") == 1)
        {
            foreach (AudioSource audioSource in audioSources)
            {
                audioSource.mute = true;
            }
            sound.GetComponent<Image>().sprite = SoundOff;
        }

        if(PlayerPrefs.GetInt("RemoveAds")!=1)
        {
          
        }

        // Set by LevelManagerScript.Next. It is cleared before use, so the next normal return to
        // the menu shows the main panel.
        if(PlayerPrefs.GetInt("NextLevelPanel")==1)
        {
            PlayerPrefs.SetInt("NextLevelPanel", 0);
            LevelSelectionButton();
        }
            
    }
    void mainMenuLoadingScreenTurnOff()
    {
        mainMenuLoadingScreen.SetActive(false);
    }
    void PlayButtonClickSound()
    {
        SoundSource.PlayOneShot(buttonClickSound);
    }

    /// <summary>
    /// Applies the same flag rule as Start: if "NextLevelPanel" is 1, it clears it and opens level
    /// selection; otherwise it shows the main panel.
    /// </summary>
    void LoadingPanelOff()
    {
        LoadingPanel.SetActive(false);

        if(PlayerPrefs.GetInt("NextLevelPanel")==1)
        {
            PlayerPrefs.SetInt("NextLevelPanel", 0);
            settingPanel.SetActive(false);
            levelSelecionPanel.SetActive(true);
            quitPanel.SetActive(false);
            helpPanel.SetActive(false);
            mainMenuPanel.SetActive(false);
        }
        else
        {
            LoadingPanel.SetActive(false);
            settingPanel.SetActive(false);
            levelSelecionPanel.SetActive(false);
            quitPanel.SetActive(false);
            mainMenuPanel.SetActive(true);
            helpPanel.SetActive(false);
        }
     
    }

    /// <summary>
    /// Only the first active panel in this order counts. From the main panel Escape opens the quit
    /// confirmation; from any other listed panel it returns to the main panel. So pressing Escape
    /// twice from the main menu goes back to it instead of quitting.
    /// </summary>
    void LateUpdate()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if (mainMenuPanel.activeInHierarchy)
                QuitButton();
            else if (quitPanel.activeInHierarchy)
                mainMenuPanelButton();
            else if (levelSelecionPanel.activeInHierarchy)
                mainMenuPanelButton();
            else if (settingPanel.activeInHierarchy)
                mainMenuPanelButton();
            else if (helpPanel.activeInHierarchy)
                mainMenuPanelButton();
        }
    }
    /// <summary>
    /// Flips "Sound" between 0 and 1 and applies the new state to every active audio source found
    /// now, including the menu's own click source.
    /// </summary>
    public void SondONOFF()
    {
        AudioSource[] audioSources = FindObjectsOfType<AudioSource>();
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            PlayerPrefs.SetInt("Sound", 1);
            foreach (AudioSource audioSource in audioSources)
            {
                audioSource.mute = true;
            }

            sound.GetComponent<Image>().sprite = SoundOff;
        }
        else if (PlayerPrefs.GetInt("Sound") == 1)
        {
            PlayerPrefs.SetInt("Sound", 0);
            foreach (AudioSource audioSource in audioSources)
            {
                audioSource.mute = false;
            }
            sound.GetComponent<Image>().sprite = SoundOn;

        }
    }
    public void settingPanelButton()
    {
        if(PlayerPrefs.GetInt("RemoveAds")!=1)
        {
           
        }
        PlayButtonClickSound();
        settingPanel.SetActive(true);
        quitPanel.SetActive(false);
        levelSelecionPanel.SetActive(false);
        mainMenuPanel.SetActive(false);
        helpPanel.SetActive(false);
    }
    
    /// <summary>
    /// Does not show helpPanel. It raises helpStatusPlay and the "ShowHelp" key, then starts level
    /// 1 through Level1, so help is seen from the gameplay pause screen.
    /// </summary>
    public void HelpPanelButton()
    {
        if(PlayerPrefs.GetInt("RemoveAds")!=1)
        {
           
        }
        helpStatusPlay = true;
        PlayButtonClickSound();
        settingPanel.SetActive(false);
        quitPanel.SetActive(false);
        levelSelecionPanel.SetActive(false);
        mainMenuPanel.SetActive(false);
   
        PlayerPrefs.SetInt("ShowHelp", 1);
        Level1();

    }
    /// <summary>
    /// Only opens the confirmation panel. QuitYes does the actual quit.
    /// </summary>
    public void QuitButton()
    {
        PlayButtonClickSound();
        settingPanel.SetActive(false);
        levelSelecionPanel.SetActive(false);
        quitPanel.SetActive(true);
        mainMenuPanel.SetActive(false);
        helpPanel.SetActive(false);
        if(PlayerPrefs.GetInt("RemoveAds")!=1)
        {
           
        }
    }

    /// <summary>
    /// Also hides LoadingPanel, so returning to the main panel clears a loading screen left up.
    /// </summary>
    public void mainMenuPanelButton()
    {
        if(PlayerPrefs.GetInt("RemoveAds")!=1)
        {
           
        }
        LoadingPanel.SetActive(false);
            PlayButtonClickSound();
            settingPanel.SetActive(false);
            levelSelecionPanel.SetActive(false);
            quitPanel.SetActive(false);
            mainMenuPanel.SetActive(true);
            helpPanel.SetActive(false);

    }


    public void LevelSelectionButton()
    {
        PlayButtonClickSound();
        settingPanel.SetActive(false);
        levelSelecionPanel.SetActive(true);
        quitPanel.SetActive(false);
        helpPanel.SetActive(false);
        mainMenuPanel.SetActive(false);
        if(PlayerPrefs.GetInt("RemoveAds")!=1)
        {
          
        }
        

    }


    /// <summary>
    /// All ten level handlers load the same scene, "Level1". The level differs only by the
    /// "LevelSelected" number written first, which LevelManagerScript.Start uses to choose spawn
    /// point and enemies.
    /// </summary>
    public void Level1()
    {
        

        LoadingPanel.SetActive(true);
        PlayerPrefs.SetInt("LevelSelected", 1);
        if(PlayerPrefs.GetInt("RemoveAds")!=1)
        {
          
        }
        Application.LoadLevel("Level1");
    }
    /// <summary>
    /// Same as Level1 except that it stores 2. Level3 to Level10 follow the same pattern with their
    /// own numbers.
    /// </summary>
    public void Level2()   
    {
       

        LoadingPanel.SetActive(true);
        
        PlayerPrefs.SetInt("LevelSelected", 2);
        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {

           
        }
        Application.LoadLevel("Level1");
        
    }
    public void Level3()    
    {
       

        
        LoadingPanel.SetActive(true);
        
        PlayerPrefs.SetInt("LevelSelected", 3);
        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {

           
        }
        Application.LoadLevel("Level1");
        
    }
    public void Level4()   
    {
        

        
        LoadingPanel.SetActive(true);
        PlayerPrefs.SetInt("LevelSelected", 4);
        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {

           
        }
        Application.LoadLevel("Level1");
       
    }
    public void Level5()    
    {
       


        LoadingPanel.SetActive(true);
        PlayerPrefs.SetInt("LevelSelected", 5);
        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {

           
        }
        Application.LoadLevel("Level1");
        
    }
    public void Level6()    
    {
       
        
        
        LoadingPanel.SetActive(true);
        PlayerPrefs.SetInt("LevelSelected", 6);
        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {

           
        }
        Application.LoadLevel("Level1");
       
    }
    public void Level7()    
    {
       
        
        
        LoadingPanel.SetActive(true);
        PlayerPrefs.SetInt("LevelSelected", 7);
        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {

           
        }
        Application.LoadLevel("Level1");
        
    }
    public void Level8()   
    {
        
        
        
        LoadingPanel.SetActive(true);
        PlayerPrefs.SetInt("LevelSelected", 8);
        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {

           
        }
        Application.LoadLevel("Level1");
        
    }
    public void Level9()    
    {
        

        LoadingPanel.SetActive(true);
        PlayerPrefs.SetInt("LevelSelected", 9);
        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {

           
        }
        Application.LoadLevel("Level1");
      
    }
    public void Level10()   
    {
        


        LoadingPanel.SetActive(true);
        PlayerPrefs.SetInt("LevelSelected", 10);
        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {

           
        }
        Application.LoadLevel("Level1");
        
    }

    public void QuitYes()
    {
        PlayButtonClickSound();
        // Application.Quit has no effect when running inside the Unity editor.
        Application.Quit();
    }

    /// <summary>
    /// Unlike QuitButton, this leaves helpPanel as it is.
    /// </summary>
    public void quitPanelButton()
    {
        PlayButtonClickSound();
        settingPanel.SetActive(false);
        QuitIt = !QuitIt;
        levelSelecionPanel.SetActive(false);
        quitPanel.SetActive(true);
        mainMenuPanel.SetActive(false);
    }

    public void rateUs()
    {
        PlayButtonClickSound();

        // The store page is built from Application.identifier, so it follows the bundle id of the
        // build it runs in.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }

    public void ShareURl()
    {
        PlayButtonClickSound();
    }

    public void RemoveAds()
    {
        
    }
}
