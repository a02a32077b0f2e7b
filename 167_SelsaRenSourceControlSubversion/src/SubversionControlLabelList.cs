using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;

namespace SelsaRen.SourceControl.Subversion
{
    /// <summary>
    /// Implements [SourceControlLabelList] for the Subversion specifics
    /// </summary>
    public class SubversionControlLabelList : SourceControlLabelList
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="item">Based on item</param>
        public SubversionControlLabelList(SubversionControlItem item)
            : base(item)
        {
        }
    }
}
