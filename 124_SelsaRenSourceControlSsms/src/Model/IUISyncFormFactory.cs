using SelsaRen.SourceControlTool;

namespace SelsaRen.SourceControl.Ssms.Model
{
    /// <summary>
    /// Interface for sync engine forms generator.
    /// </summary>
    internal interface IUISyncFormFactory
    {
        /// <summary>
        /// Creates sync engine form.
        /// </summary>
        /// <param name="values">Array of object that contains the parameters for creating sync engine form (options).</param>
        /// <returns>Source control dialog.</returns>
        IUISyncForm GetForm(params object[] values);
    }
}
