using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Interfaces;

namespace SelsaRen.SourceControl.Subversion
{
    /// <summary>
    /// Implements [SourceControlVersionList] for the Subversion specifics
    /// </summary>
    public class SubversionControlVersionList : SourceControlVersionList
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="item">Based on item</param>
        internal SubversionControlVersionList(SubversionControlItem item)
            : base(item)
        {
        }
    }
}
