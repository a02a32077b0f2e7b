namespace SelsaRen.SourceControl.Domain.Options.Models
{
    /// <summary>
    /// Contract for one options tab: built-in defaults or a MyDefaultsOptions set can be loaded,
    /// each load or update returns a bool outcome, and name and footer visibility are read-only.
    /// </summary>
    public interface IOptions
    {
        /// <summary>
        /// Load default options
        /// </summary>
        /// <returns>Result of operation</returns>
        bool LoadDefaults();

        /// <summary>
        /// Load my defaults options
        /// </summary>
        /// <param name="myDefaults">My defaults</param>
        /// <returns>Result of operation</returns>
        bool LoadMyDefaults(MyDefaultsOptions myDefaults);

        /// <summary>
        /// Update my defaults options
        /// </summary>
        /// <param name="myDefaults">My defaults</param>
        /// <returns>Result of operation</returns>
        bool UpdateMyDefaults(MyDefaultsOptions myDefaults);
        /// <summary>
        /// Is footer visible on the tab
        /// </summary>
        bool IsFooterVisible { get; }

        /// <summary>
        /// Option name
        /// </summary>
        string OptionName { get; }
    }
}
