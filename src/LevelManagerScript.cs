/*
 * Runs the gameplay scene. Start reads "LevelSelected", which MainMenuManager.Level1 to Level10
 * store before loading scene "Level1". It places the player and enables that level's enemies, jail
 * doors and completion object, then resets the static flags and health. Every frame, Update copies
 * health and ammo from PlayerPrefs into the UI, flips pause on Escape, and reapplies the Playing
 * or Pause layout from the static status. When "GameFailed" turns nonzero it shows GameOver. The
 * button handlers change status or load scenes. Level7CompleteEnemy ends play by setting
 * gameComplete.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Only two states. PauseGame, Resume and Escape write the static status, and Update's switch turns
/// it into panel and object activity.
/// </summary>
public enum Game_Status { Playing,Pause}

public class LevelManagerScript : MonoBehaviour
{


    public GameObject Envirnment, Enemyiesdata,PlayerData, WeaponData,radar;

    public AudioSource SoundSource;
    public GameObject GameOver;
    public GameObject levelComplete;
    public GameObject PausedPanel;
    public GameObject LoadingPanel;
    public GameObject player;
    public GameObject canvas1;
    public GameObject AllEnemy;
    public GameObject HelpPause;
    public GameObject mainMenuLoading;
    /// <summary>
    /// Statics keep their values across scene loads, so Start overwrites LevelSelected, status,
    /// gamePausedStatus and gameComplete on every load of the scene.
    /// </summary>
    public static int LevelSelected = 1;

    public static Game_Status status;

    public static bool gameComplete;

    public AudioClip buttonClickSound;
    public AudioClip buttonClickSound1;
    public static bool gamePausedStatus;
    public Text bullet1;
    public Text bullet2;
    public Slider _HealthSlider;
    public GameObject Enemy1,Enemy2,Enemy3,Enemy4,Enemy5,Enemy6,Enemy7;
    public GameObject jaildoor1,jaildoor2,jaildoor3,jaildoor4,jaildoor5,jaildoor6,jaildoor7,jaildoor8,jaildoor9;
    public GameObject levelCompleted1, levelCompleted2, levelCompleted3, levelCompleted4, levelCompleted5, levelCompleted6, levelCompleted7, levelCompleted8, levelCompleted9, levelCompleted10; 
    void Start()
    {
        if(PlayerPrefs.GetInt("RemoveAds")!=1)
        {
            
        }

        

        status = Game_Status.Playing;
        // Reset per load so the failure sound in Update plays once per attempt.
        gameoveronce = false;
        // Clearing the key stops a failure from the previous attempt from showing GameOver right
        // after a restart.
        PlayerPrefs.SetInt("GameFailed", 0);

        // A missing key reads as 0. For 0, or any value above 10, no branch matches: the player
        // keeps its scene position and no level-specific enemy is enabled, but the shared objects
        // below are still enabled.
        LevelSelected = PlayerPrefs.GetInt("LevelSelected");
        if(LevelSelected == 1)
        {
           
            PlayerData.transform.position = new Vector3(70.0f, 1.5f, 530.0f);
            // Rotate adds to the placed rotation rather than setting it, so this turns the player
            // 180 degrees from how it stands in the scene. The Rotate(0, 0, 0) calls in levels 8
            // to 10 leave it as placed.
            PlayerData.transform.Rotate(0,180,0);
            Enemy1.SetActive(true);
            levelCompleted1.SetActive(true);
        }
        else if (LevelSelected == 2)
        {
            PlayerData.transform.position = new Vector3(52.0f, -3.7f, 403.0f);
            PlayerData.transform.Rotate(0,180,0);
            Enemy2.SetActive(true);
            jaildoor1.SetActive(true);
            levelCompleted2.SetActive(true);
        }
        else if (LevelSelected == 3)
        {
            PlayerData.transform.position = new Vector3(48.0f, -8.00f, 265.0f);
            PlayerData.transform.Rotate(0, 180, 0);
            Enemy3.SetActive(true);
            jaildoor3.SetActive(true);
            levelCompleted3.SetActive(true);
        }
        else if (LevelSelected == 4)
        {
            PlayerData.transform.position = new Vector3(47, -10.0f, -20.0f);
            PlayerData.transform.Rotate(0, 180, 0);
            Enemy4.SetActive(true);
            jaildoor4.SetActive(true);
            jaildoor5.SetActive(true);
            // Level 4 is the only level that enables two jail doors.
            levelCompleted4.SetActive(true);
        }
        else if (LevelSelected == 5)
        {
            PlayerData.transform.position = new Vector3(3.0f, -10.0f, -80.0f);
            PlayerData.transform.Rotate(0, 250, 0);
            Enemy5.SetActive(true);
            jaildoor5.SetActive(true);
            levelCompleted5.SetActive(true);
        }
        else if (LevelSelected == 6)
        {
            PlayerData.transform.position = new Vector3(-50, -17.00f, -205.0f);
            PlayerData.transform.Rotate(0, 180, 0);
            Enemy6.SetActive(true);
            jaildoor6.SetActive(true);
            levelCompleted6.SetActive(true);
        }
        else if (LevelSelected == 7)
        {
            PlayerData.transform.position = new Vector3(-42, -32, -498);
            PlayerData.transform.Rotate(0, 180, 0);
            Enemy7.SetActive(true);
            jaildoor7.SetActive(true);
            levelCompleted7.SetActive(true);
        }
        else if (LevelSelected == 8)
        {
            // Levels 8 to 10 reuse earlier enemy groups. For example, level 8 starts 20 units past
            // level 7's spot on z (-518 against -498) with both Enemy7 and Enemy6 active.
            PlayerData.transform.position = new Vector3(-42, -32, -518);
            PlayerData.transform.Rotate(0, 0, 0);
            Enemy7.SetActive(true);
            Enemy6.SetActive(true);
            levelCompleted8.SetActive(true);
        }
        else if (LevelSelected == 9)
        {
            PlayerData.transform.position = new Vector3(-50, -16, -211);
            PlayerData.transform.Rotate(0, 0, 0);
            Enemy5.SetActive(true);
            Enemy4.SetActive(true);
            levelCompleted9.SetActive(true);
        }
        else if (LevelSelected == 10)
        {
            PlayerData.transform.position = new Vector3(49.0f, -10.0f, -31f);
            PlayerData.transform.Rotate(0, 0, 0);
            Enemy3.SetActive(true);
            Enemy2.SetActive(true);
            Enemy1.SetActive(true);
            levelCompleted10.SetActive(true);
        }

            // These run for every LevelSelected value, including ones no branch above matched.
            PlayerData.SetActive(true);
        Envirnment.SetActive(true);
        Enemyiesdata.SetActive(true);
        WeaponData.SetActive(true);
        
        SoundSource = gameObject.GetComponent<AudioSource>();
        AudioSource[] audioSources=FindObjectsOfType<AudioSource>();

       
        

        gamePausedStatus = false;
        gameComplete = false;

        // Health restarts at 50 on every load. Update copies "PlayerHealth" into the slider,
        // so anything that changes health must write this key.
        PlayerPrefs.SetFloat("PlayerHealth", 50) ;
        // Start has just written 50, so this reads 50. The default of 50 only matters if the write
        // did not take.
        _HealthSlider.value = PlayerPrefs.GetFloat("PlayerHealth",50);
        print(_HealthSlider.value);
    }
    public void Update()
    {

       
        
        // Start runs before the first Update and writes the key, so this read, which has no
        // default, finds a value.
        _HealthSlider.value = PlayerPrefs.GetFloat("PlayerHealth");

        if (!gameComplete)
        {
            // The two labels are rebuilt each frame from "amo1" and "amo2". For example, 12 and 60
            // show as "12/" and "60". They are only updated while gameComplete is false, so they
            // freeze once play ends.
            bullet1.text = "" + PlayerPrefs.GetInt("amo1", 0) + "/";
            bullet2.text ="" + PlayerPrefs.GetInt("amo2", 0);

            // Escape only flips status. The switch below applies the full layout in the same
            // frame.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (status == Game_Status.Pause)
                {
                    status = Game_Status.Playing;
                    player.SetActive(true);
                    radar.SetActive(true);

                }
                else if (status == Game_Status.Playing)
                {
                    status = Game_Status.Pause;
                    player.SetActive(false);
                }
            }

            // Because this runs every frame, the layout is reasserted continuously. Anything else
            // that hides canvas1, AllEnemy or the player during Playing is undone on the next
            // frame.
            switch (status)
            {


                case Game_Status.Playing:
                    HelpPause.SetActive(false);
                    canvas1.SetActive(true);
                    gamePausedStatus = false;
                    PausedPanel.SetActive(false);
                    AllEnemy.SetActive(true);
                    player.SetActive(true);
                    break;


                // Pausing here does not change Time.timeScale. Play stops because the player and
                // AllEnemy are deactivated.
                case Game_Status.Pause:
                    // The Playing branch never reactivates the radar; Escape and Resume do.
                    radar.SetActive(false);
                        canvas1.SetActive(false);
                        gamePausedStatus = true;
                        PausedPanel.SetActive(true);
                    player.SetActive(false);
                    AllEnemy.SetActive(false);
                    // helpStatusPlay is set only by MainMenuManager.HelpPanelButton and cleared in
                    // MainMenuManager.Start. So the help overlay appears in the pause screen only
                    // after entering through Help.
                    if (MainMenuManager.helpStatusPlay)
                        {
                            HelpPause.SetActive(true);

                        }


                    break;
            }
        }   
        else
        {
            // Once gameComplete is true, the Escape and switch handling above is skipped, so the
            // game can no longer be paused.
            radar.SetActive(false);
        }

        // Any nonzero value triggers this. Setting gameComplete stops the ammo and pause handling
        // from the next frame. GameOver is re-shown every frame until a reload runs Start, which
        // clears the key.
        if(PlayerPrefs.GetInt("GameFailed") != 0)
        {
            if (!gameoveronce)
            {
                print("Level Complete 1");
                SoundSource.PlayOneShot(buttonClickSound1);
                gameoveronce = true;
            }
            AllEnemy.SetActive(false);
            gameComplete = true;
            canvas1.SetActive(false);
            GameOver.SetActive(true);     
        }

    }
    public void Restart()
    {
        if(PlayerPrefs.GetInt("RemoveAds")!=1)
        {
          
        }
        LoadingPanel.SetActive(true);

        SoundSource.PlayOneShot(buttonClickSound);
        // Reloads the current scene by name. LevelSelected is still stored in PlayerPrefs, so
        // Start puts the player back into the same level.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void Next()
    {
        // MainMenuManager.Start reads and clears this flag, so the menu opens straight on level
        // selection.
        PlayerPrefs.SetInt("NextLevelPanel", 1);
        mainMenuLoading.SetActive(true);
        MainMenu();
    }

    public void PauseGame()
    {
        if(PlayerPrefs.GetInt("RemoveAds")!=1)
        {
           
        }
      
        canvas1.SetActive(false);
        SoundSource.PlayOneShot(buttonClickSound);
        // Only status changes here. Update applies the pause layout the next time it runs.
        status = Game_Status.Pause;
    }
    public void GameOverFun()
    {

       
       
        SoundSource.PlayOneShot(buttonClickSound1);

        // Shows GameOver directly without writing "GameFailed", so Update's failure branch and its
        // sound do not run.
        GameOver.SetActive(true);
        player.SetActive(false);
        canvas1.SetActive(false);
        if(PlayerPrefs.GetInt("RemoveAds")!=1)
        {
          
        }
    }

    public void Resume()
    {
        radar.SetActive(true);
        canvas1.SetActive(true);
        PausedPanel.SetActive(false);
        status = Game_Status.Playing;
        // Restores normal game speed in case Time.timeScale was changed elsewhere.
        // MainMenuManager.Start also sets it to 1.
        Time.timeScale = 1.0f;
        player.SetActive(true);
       
        if(PlayerPrefs.GetInt("RemoveAds")!=1)
        {

           
        }
    }
    
    public void MainMenu()
    {
        
        SoundSource.PlayOneShot(buttonClickSound);
        mainMenuLoading.SetActive(true);
        SceneManager.LoadScene("MainMenu");


    }
    /// <summary>
    /// Per-instance flag. Start resets it, and Update's failure branch sets it after the first play
    /// of the failure sound.
    /// </summary>
    bool gameoveronce;


}
