/*
 * Each time it is enabled, turns on LevelsButton entries 1 up to "unlock" minus 1. For example,
 * unlock 8 shows entries 1 to 7.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LevelSelectionManager : MonoBehaviour
{

    public GameObject[] LevelsButton;

    private void OnEnable()
    {
        print(PlayerPrefs.GetInt("unlock"));
        for (int i = 1; i < PlayerPrefs.GetInt("unlock"); i++)
        {
            LevelsButton[i].SetActive(true);
        }
    } 
}
