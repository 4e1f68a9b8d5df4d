/*
 * Handles a rocket-launcher button press. SetRocketButton listeners are told to disable the
 * button, and it is re-enabled after 10 seconds. The rocket sound starts at once, and the rocket
 * is spawned at the spawn point one second later using the prefab's own rotation.
 */
using UnityEngine;
using System.Collections;

public class LauncherMechanics_Handler : MonoBehaviour {

    public GameObject rocketSpawn_Point;
    public GameObject rocket;

    public delegate void SetRocketFireButton(bool check);
    public static event SetRocketFireButton SetRocketButton;

    public void rocketLauncher_Clicked()
    {
        if (SetRocketButton != null) { SetRocketButton(false); }
        StartCoroutine(activeRocketButton());
        StartCoroutine(delayedRocketFire());

    }
    IEnumerator activeRocketButton()
    {
        yield return new WaitForSeconds(10);
        if (SetRocketButton != null) { SetRocketButton(true); }
    }

    IEnumerator delayedRocketFire()
    {
        SoundManager.instance.SetRocketFiredSound(true);
        yield return new WaitForSeconds(1.0f);
        Instantiate(rocket, rocketSpawn_Point.transform.position, rocket.transform.rotation);
    }
}
