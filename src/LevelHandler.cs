/*
 * Sets up the current level when enabled. It takes the LevelModel on the child whose index equals
 * GameConstants.currentLevel, caches its settings and drives a timeline of coroutines. At 2
 * seconds it announces the level type and either the pick-up point or the criminal count. At 7
 * seconds SetGame starts; 2 seconds later it shows the weapons on shooting levels and activates
 * the level object. About 11 seconds in, the start position is sent. The objective text is sent
 * only when SetObjectiveText is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelHandler : MonoBehaviour {

    public delegate void LevelType(int type);
    public delegate void LevelObjectiveText(string text);
    public delegate void RobotWeapons();
    public delegate void StartPosition(Transform startPoint);
    public delegate void PickingUpPosition(Transform pickPoint);
    public delegate void EnemiesToKill(int enemyToKill);
    public static event LevelType SetLevelType;
    public static event LevelObjectiveText SetLevelObjectiveText;
    public static event RobotWeapons ShowWeaponary;
    public static event StartPosition SetStartPosition;
    public static event PickingUpPosition SetPickUpPosition;
    public static event EnemiesToKill SetEnemiesToKill;

    LevelModel levelModel;
    int currentLevel;
    bool isShootingLevel;
    bool isRescueLevel;
    string objectiveText;
    Transform startPosition;
    Transform pickUpPosition;
    int criminalsToKill;
       
	void OnEnable () {
        currentLevel = GameConstants.currentLevel;
        string stringOfCurrentLevel = currentLevel.ToString();
        ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName+ "Level "+ stringOfCurrentLevel+" Started."); // default analytics
        // The child index equals the level number, so the hierarchy needs at least currentLevel +
        // 1 children.
        levelModel = transform.GetChild(currentLevel).GetComponent<LevelModel>();
        startPosition = levelModel.startPosition;
        isShootingLevel = levelModel.isShootingLevel;
        isRescueLevel = levelModel.isRescueLevel;
        objectiveText = levelModel.objectiveText;
        StartCoroutine(AddDelay());
        StartCoroutine(StartGamePlay());
    }

    IEnumerator StartGamePlay() 
    {
            yield return new WaitForSeconds(7);
            StartCoroutine(SetGame());
    }

    IEnumerator AddDelay() {
        yield return new WaitForSeconds(2);
        if (SetLevelType != null)
        {
            // The two checks are independent, so a model flagged as both shooting and rescue
            // raises 1 and then 2.
            if (isShootingLevel)
            {
                SetLevelType(1);
            }
            if (isRescueLevel)
            {
                SetLevelType(2);
            }
        }
        SetPickingPosition();
    }
    void SetPickingPosition() 
    {
        // Rescue takes precedence here: a model with both flags sends only the pick-up position.
        if (isRescueLevel)
        {
            pickUpPosition = levelModel.pickingPosition;
            if (SetPickUpPosition != null)
            {
                SetPickUpPosition(pickUpPosition);
            }
        }
        else if(isShootingLevel)
        {
            criminalsToKill = levelModel.criminalCount;
            if (SetEnemiesToKill != null)
            {
                SetEnemiesToKill(criminalsToKill);
            }
        }
    }

    IEnumerator SetGame() {

        yield return new WaitForSeconds(2);
        if(isShootingLevel && ShowWeaponary != null)
        {
            ShowWeaponary();
        }
        levelModel = transform.GetChild(currentLevel).GetComponent<LevelModel>();
        levelModel.gameObject.SetActive(true);
        // Because it is started by name, this coroutine can be stopped with
        // StopCoroutine("spawn").
        StartCoroutine("spawn");
    }

    public void SetObjectiveText()
    {
        if (SetLevelObjectiveText != null)
        {
            SetLevelObjectiveText(objectiveText);
        }
    }

    void SpawnAtStartPosition()
    {
        if(SetStartPosition != null)
        {
            SetStartPosition(startPosition);
        }
       
    }
    IEnumerator spawn()
    {
        yield return new WaitForSeconds(2);
        SpawnAtStartPosition();
    }

}
