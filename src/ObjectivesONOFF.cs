/*
 * Two UI handlers swap which of two objects is shown: TurnOnObjectives shows ObjectivesOn and
 * hides ObjectivesOFF, and TurnOFFObjectives does the reverse.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class ObjectivesONOFF : MonoBehaviour {
    
    public GameObject ObjectivesOn;
    public GameObject ObjectivesOFF;
    void Start () {

    }

    void Update()
    {

    }
    public void TurnOnObjectives()
    {
        ObjectivesOFF.SetActive(false);
        ObjectivesOn.SetActive(true);
    }

    public void TurnOFFObjectives()
    {
        ObjectivesOFF.SetActive(true);
        ObjectivesOn.SetActive(false);
    }
}
