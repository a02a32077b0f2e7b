using System.Collections.Generic;

namespace SelsaRen.Common.SourceControl.Interfaces
{
    /// <summary>
    /// List of abstract source control response items
    /// </summary>
    public interface ISourceControlResponseList : IList<ISourceControlResponseItem>
    {
        /// <summary>
        /// Lets Join copy another response's items in one call instead of adding them one by one.
        /// </summary>
        void AddRange(IEnumerable<ISourceControlResponseItem> c);
    }
}
