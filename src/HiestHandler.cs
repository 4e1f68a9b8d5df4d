/*
 * Plays an opening cut scene when enabled. The cut-scene camera and dummy criminals are shown for
 * delayTime seconds with the cut-scene sound on. They are then swapped for the real criminals and
 * the sound is turned off. ShowLevelObjective is raised last, so the objective appears only after
 * the scene.
 */
using UnityEngine;
using System.Collections;

public class HiestHandler : MonoBehaviour {

    public GameObject cutSceneCam;
    public GameObject dummyCriminals;
    public GameObject realCriminals;
    public float delayTime;
    public delegate void ShowObjective();
    public static event ShowObjective ShowLevelObjective;
    void OnEnable()
    {
        StartCoroutine(PoliceStationHandling());
    }

    IEnumerator PoliceStationHandling() 
    {
        SetSound(true);
        realCriminals.SetActive(false);
        dummyCriminals.SetActive(true);
        cutSceneCam.SetActive(true);
        yield return new WaitForSeconds(delayTime);
        cutSceneCam.SetActive(false);
        dummyCriminals.SetActive(false);
        realCriminals.SetActive(true);
     
        SetSound(false);
        if (ShowLevelObjective != null)
        {
            ShowLevelObjective();
        }
    }
    void SetSound(bool check)
    {
        SoundManager.instance.SetCutScene1(check);
    }    
}
