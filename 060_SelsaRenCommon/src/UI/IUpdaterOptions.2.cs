namespace SelsaRen.Common.UI
{
    ///<summary>Supports choosing newer product versions</summary>
    public interface IUpdaterOptions
    {
        /// <summary>Gets or sets the DontShowRenewal</summary>
        bool DontShowRenewal { get; set; }

        /// <summary>
        /// Saves updater options in configuration file
        /// </summary>
        void SaveUpdaterOptions();
    }
}
