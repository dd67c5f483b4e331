namespace ChartboostSDK
{
    /// <summary> Errors that can occur when an ad is clicked. </summary>
    public enum CBClickError
    {
        /// <summary>
        /// Values are fixed explicitly, 0 to 3.
        /// </summary>
        UriInvalid = 0,
        UriUnrecognized = 1,
        AgeGateFailure = 2,
        Internal = 3
    }

    /// <summary> Kinds of level progress that can be tracked. </summary>
    public enum CBLevelType
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 is no named member.
        /// </summary>
        HIGHEST_LEVEL_REACHED = 1,
        CURRENT_AREA = 2,
        CHARACTER_LEVEL = 3,
        OTHER_SEQUENTIAL = 4,
        OTHER_NONSEQUENTIAL = 5
    }

    /// <summary> How ads treat the status bar. </summary>
    public enum CBStatusBarBehavior
    {
        Ignore = 0,
        RespectButtons = 1,
        Respect = 2
    }
}
