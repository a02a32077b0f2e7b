namespace SelsaRen.Common.Updater
{
    #region Interface: "IUpdaterOptions"

    /// <summary>
    /// Provides functionality for setting updater options.
    /// </summary>
    public interface IUpdaterOptions
    {
        /// <summary>
        /// Determines if the update needs to be checked for automaticaly when the application starts.
        /// </summary>
        bool CheckForUpdatesAtStartup
        {
            // Changes here take effect for later sessions only after SaveUpdaterOptions is called.
            get;
            set;
        }

        /// <summary>
        /// Determines if the update minor version files need to be checked.
        /// </summary>
        bool ShowPatches
        {
            // Patches are the lowest UpdateType, so turning this off hides only patch-level
            // updates.
            get;
            set;
        }

        /// <summary>
        /// Saves the upadter options for one session only or permanently.
        /// </summary>
        void SaveUpdaterOptions();
    }

    #endregion //Interface: "IUpdaterOptions"
}
