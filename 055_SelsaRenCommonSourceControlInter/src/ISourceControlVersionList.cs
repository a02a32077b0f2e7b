using System.Collections.Generic;

namespace SelsaRen.Common.SourceControl.Interfaces
{
    /// <summary>
    /// List of abstract object that incapsulates working with a concrete source control
    /// system versions
    /// </summary>
    public interface ISourceControlVersionList : IList<ISourceControlVersion>
    {
        /// <summary>
        /// Looks an entry up by revision number.
        /// </summary>
        ISourceControlVersion Find(long versionNumber);
    }
}
