namespace SelsaRen.Common.SourceControl.UI.Interfaces
{
    /// <summary>
    /// Represents a Login box TFS and SVN pages
    /// </summary>
    public interface ILoginControl
    {
        /// <summary>
        /// Validate given user input
        /// </summary>
        /// <returns>True when validation success</returns>
        bool ValidateAndSaveUserInput();

        /// <summary>
        /// Load option from datasource
        /// </summary>
        /// <param name="isTypeChanged">Is SC type changed (TFS to Git etc.)</param>
        bool LoadOptions(bool isTypeChanged);
    }
}
