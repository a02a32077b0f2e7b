/*
 * A hint for a label. It is a leaf with no description and no quoting, and its full name is only
 * its display name.
 */
using System;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    /// <summary>
    /// Represents Label hint
    /// </summary>
    internal class LabelHint : NamedHint
    {

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the LabelHint class.
        /// </summary>
        /// <param name="name">Name of the label</param>
        public LabelHint(string name, HintDataSource hintDataSource)
            : base(name, HintType.Label, hintDataSource)
        {
        }

        #endregion

        #region properties

        public override string Description
        {
            get { return String.Empty; }
        }

        public override bool HasChilds
        {
            get { return false; }
        }
        #endregion

        internal override bool IsAllowedQuoteName
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Left empty because a label has no sub-items.
        /// </summary>
        internal override void LoadSubItems()
        {
            
        }

        /// <summary>
        /// Returns a name whose only part is Name, set from DisplayName. The out array lists that
        /// one part, so callers read back only the name level.
        /// </summary>
        internal override ObjectName GetFullName(out ObjectNamePart[] parts)
        {
            ObjectName objectName = new ObjectName();
            objectName.Name = DisplayName;
            parts = new[]{ ObjectNamePart.Name};
            return objectName;
        }
    }
}
