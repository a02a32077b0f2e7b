using System.Collections.Generic;

namespace SelsaRen.Common.SourceControl.Interfaces
{
    /// <summary>
    /// Encapsulates parameters belonging to a concrete source control provider item list
    /// </summary>
    public interface ISourceControlItemList : IList<ISourceControlItem>
    {
        /// <summary>
        /// Redeclares IList.IndexOf under the same signature.
        /// </summary>
        int IndexOf(ISourceControlItem item);

        /// <summary>
        /// Returns the matching item held in the list, which need not be the same object passed in.
        /// </summary>
        ISourceControlItem Find(ISourceControlItem item);

        void Sort();

        /// <summary>
        /// The folder that owns this list.
        /// </summary>
        ISourceControlFolder Folder { get; }
    }
}
