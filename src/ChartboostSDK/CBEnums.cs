namespace ChartboostSDK
{
    #region Enums

    /**
     * @enum CBStatusBarBehaviour
     *
     * @discussion When managing the status bar behaviour during Chartboost ad presentation,
     * these constants are used to specify how Chartboost should respond.
     *
     * @const CBStatusBarBehaviorIgnore Chartboost will ignore changes to the status bar.
     *
     * @const CBStatusBarBehaviorRespectButtons Chartboost will enable status bar buttons
     you're presenting a rewarded video.
     *
     * @const CBStatusBarBehaviorRespect
     Chartboost will set your app’s status bar to Chartboost's preferred state (including disabling status bar touches).

    */
    public enum CBStatusBarBehavior
    {
        /// <summary>
        /// Values map to the native SDK constants and must not change.
        /// </summary>
        Ignore = 0,
        RespectButtons = 1,
        Respect = 2
    }

    /**
     * @enum CBLevelType
     *
     * @discussion These constants are used to specify whether the user is progressing linearly or
     * non-linearly in the app
     *
     * @const CBLevelTypeHighestLevelReached This should be used when a sequential increment like the
     * user gaining XP in the game
     *
     * @const CBLevelTypeCurrentArea
     This should be used when a sequential increment like the a user's world map area increments
     *
     * @const CBLevelTypeCharacterLevel
     This should be used when a sequential increment like the a user's character leveling in an app
     *
     * @const CBLevelTypeOtherSequential
     This should be used when any other sequential increment occurs
     *
     * @const CBLevelTypeOtherNonsequential
     This should be used when a user visits a new level regardless of its position
     in a heirarchy.
     *

     */
    public enum CBLevelType
    {
        /// <summary>
        /// Numbered from 1 to match the native level types; 0 is not used.
        /// </summary>
        HIGHEST_LEVEL_REACHED = 1,
        CURRENT_AREA = 2,
        CHARACTER_LEVEL = 3,
        OTHER_SEQUENTIAL = 4,
        OTHER_NONSEQUENTIAL = 5
    }

    /// <summary>
    /// The order sets the implicit values 0 to 3; reordering changes them.
    /// </summary>
    public enum CBClickError
    {
        UriInvalid,
        UriUnrecognized,
        AgeGateFailure,
        Internal
    }

    #endregion
}
