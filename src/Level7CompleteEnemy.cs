/*
 * Start clears the "finalbossdie" key and shows the objectives. Each physics step then waits until
 * that key is 1 and AntivirusPickup.pickup is 1. When both hold, it plays the completion sound
 * once, sets LevelManagerScript.gameComplete, swaps gameplay objects for GameCompletePanel, and
 * raises the "unlock" progress key.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level7CompleteEnemy : MonoBehaviour {
    public GameObject boss2;


    public GameObject 
        GameCompletePanel,
        player,Enemy,
        Canvas1,
        gameObjectives;

    public AudioSource SoundSource;
    public AudioClip buttonClickSound;
    
    private bool LevelDone;


    private void Start()
    {
        gameObjectives.SetActive(true);
        // Clearing the key on load means a 1 left over from an earlier run cannot finish the level
        // before the boss dies again in this scene.
        PlayerPrefs.SetInt("finalbossdie", 0);
        SoundSource = gameObject.GetComponent<AudioSource>();
        LevelDone = false;
    }


    void FixedUpdate()
    {
        if (PlayerPrefs.GetInt("finalbossdie") == 1)
        {
            if (AntivirusPickup.pickup == 1)
            {
                // LevelDone gates only the sound. The panel, the hiding and the print below repeat
                // on every physics step once both conditions hold.
                if (!LevelDone)
                {
                    if (PlayerPrefs.GetInt("RemoveAds") != 1)
                    {
                      
                    }
                    SoundSource.PlayOneShot(buttonClickSound);
                    LevelDone = true;
                }
                print("level 4 complete");
                LevelManagerScript.gameComplete = true;
                GameCompletePanel.SetActive(true);
                player.SetActive(false);
                Enemy.SetActive(false);
                Canvas1.SetActive(false);

                // Progress only goes up: values of 7 or lower become 8, and higher values stay.
                // With 8, LevelSelectionManager enables buttons 1 through 7.
                if (PlayerPrefs.GetInt("unlock") <= 7)
                    PlayerPrefs.SetInt("unlock", 8);
            }
        }
    }
}
