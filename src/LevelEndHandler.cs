/*
 * Button handlers for the level-end screen. Each handler restores normal time, plays a click and
 * updates the static GameConstants flags before raising OnNextPressed or OnRestartPressed.
 */
using UnityEngine;

public class LevelEndHandler : MonoBehaviour {
    public delegate void NextButtonPressed();
    public static event NextButtonPressed OnNextPressed;

    public delegate void RestartButtonPressed();
    public static event RestartButtonPressed OnRestartPressed;

    public void NextClicked()
    {
        GameConstants.TakeToSs = true;
        GameConstants.PlayLevel = true;
        SoundManager.instance.PlayButtonClickSound();
        Time.timeScale = 1;
        // The level number stops at TotalLevels; e.g. with 20 levels, pressing Next on level 20
        // keeps it at 20.
        if (GameConstants.currentLevel != GameConstants.TotalLevels)
        {
            GameConstants.currentLevel += 1;

        }
        // A watch-video level overrides the flags set above: takeToMm is set and PlayLevel and
        // TakeToSs are cleared. The level number has already been advanced by this point.
        if (GameConstants.isWatchVideoLevel) {

            GameConstants.isWatchVideoLevel = false;
            GameConstants.takeToMm = true;
            GameConstants.PlayLevel = false;
            GameConstants.TakeToSs = false;


        }

        if (OnNextPressed != null)
        {
            OnNextPressed();     
        }
    }


    /// <summary>
    /// Raises the same event as RestartClicked but leaves GameConstants.PlayLevel unchanged.
    /// </summary>
    public void HomeClicked()
    {
        Time.timeScale = 1;
        SoundManager.instance.PlayButtonClickSound();
        if (OnRestartPressed != null)
        {

            OnRestartPressed();
        }
    }

    public void RestartClicked()
    {

        GameConstants.PlayLevel = true;

        Time.timeScale = 1;
        SoundManager.instance.PlayButtonClickSound();
        if (OnRestartPressed != null)
        {

            OnRestartPressed();
        }
    }
}
