using System.Collections.Generic;

namespace SelsaRen.Common.SourceControl.Interfaces
{
    /// <summary>
    /// List of abstract object that incapsulates working with a concrete source control
    /// system labels
    /// </summary>
    public interface ISourceControlLabelList : IList<ISourceControlLabel>
    {
        /// <summary>
        /// Finds label with the specified name
        /// </summary>
        /// 
        /// <param name="labelName">Label name</param>
        /// 
        /// <returns>
        /// Requested label object or null if no label with specified name found
        /// </returns>
        ISourceControlLabel Find(string labelName);
    }
}
