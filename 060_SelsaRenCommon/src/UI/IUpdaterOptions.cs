namespace SelsaRen.Common.UI
{
    /// <summary>
    /// Implementers decide where SaveUpdaterOptions persists DontShowRenewal.
    /// </summary>
    public interface IUpdaterOptions
    {
        /// <summary>
        /// Indicates if application won't show the message that it 
        /// can't be used because license is expired. Furthermore this option
        /// allows an user to save set size of Updater dialog  
        /// </summary>
        bool DontShowRenewal { get; set; }

        /// <summary>
        /// Save Updater specific options to corresponding storage
        /// </summary>
        void SaveUpdaterOptions();
    }
}
