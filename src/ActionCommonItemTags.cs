namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// Tags for menu commands shared by every panel; product panels add their own values from
    /// FirstSfpSpecificTag.
    /// </summary>
    public enum ActionCommonItemTags
    {
        /// <summary>
        /// Zero marks a tag that was never set, so real commands start at one.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Values after Undefined are numbered in order, so inserting a member here shifts every
        /// later common tag.
        /// </summary>
        FileConnect,
        FileLoad,
        FileSave,
        FileSaveAs,
        FileSaveConnection,
        FileDeleteConnection,
        FileExit,

        ViewPreferences,
        ViewRefresh,

        UtilityReset,
        UtilityErrors,
        UtilitySelftest,
        UtilityCalibration,

        ToolsMonitor,

        HelpContents,
        HelpDriver,
        HelpSupport,
        HelpAbout,

        // This will be the starting position for member attribute tags of product specific values.
        FirstSfpSpecificTag = 1000
    }
}
