/*
 * Runs a timed kidnapping cut scene from Start with the cut-scene sound on throughout. After 5
 * seconds the car's Animation is enabled, then the man appears with his Animator's isStable flag
 * set and a death sound plays. The car door animation follows. Four seconds later the cut-scene
 * camera, the man and the car are hidden, while the picking spot and DummyMan are shown.
 * ShowLevelObjective is raised only at the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KidnapedSceneHandler : MonoBehaviour
{

    public GameObject man;
    public GameObject DummyMan;
    public GameObject cutSceneCam;
    public GameObject pickingSpot;
    public delegate void ShowObjective();
    public static event ShowObjective ShowLevelObjective;
    public SWS.splineMove JokerCar;

    Animation Anim;
    Animator stableAnim;
    void Start()
    {
        Anim = JokerCar.GetComponent<Animation>();
        stableAnim = man.GetComponent<Animator>();
        StartCoroutine(StartAmbulanceScene());
    }

    IEnumerator StartAmbulanceScene()
    {
        SoundManager.instance.SetCutScene1(true);
        yield return new WaitForSeconds(5);
        Anim.enabled = true;
        yield return new WaitForSeconds(0.4f);
        man.SetActive(true);
        stableAnim.SetBool("isStable", true);
        SoundManager.instance.PlayDeathSound();
        yield return new WaitForSeconds(0.5f);
        Anim.Play("CarDoorClos");
        yield return new WaitForSeconds(4);
        cutSceneCam.SetActive(false);
        pickingSpot.SetActive(true);
        man.SetActive(false);
        DummyMan.SetActive(true);
        JokerCar.gameObject.SetActive(false);
        SoundManager.instance.SetCutScene1(false);
        if (ShowLevelObjective != null)
        {
            ShowLevelObjective();
        }
    }
}
