using System;

namespace SelsaRen.Diff.Engine.Options
{
    /// <summary>
    /// Options group that stores sttings associated with the three-state Settings dialog in Structure Comparison section
    /// </summary>
    public class OptionsStructureComparisonOwners:OptionGroup
    {
        /// <summary>
        /// Constructor. Create the options registered in this collection.
        /// </summary>
        public OptionsStructureComparisonOwners()
        {
            // Enum values are stored as integers, so reordering or renumbering FilteringOwners or
            // MatchingOwners changes the meaning of settings that are already saved.
            CompareObjectsOwnedByOption =CreateIntegerOption("CompareObjectsOwnedBy", (int)FilteringOwners.AllOwners);
            MatchingObjOwnersOption = CreateIntegerOption("MatchingObjOwners", (int)MatchingOwners.EqualOwners);
        }

         #region Public properties

        /// <summary>
        /// Filtering mode on which object owners will/will not be tested for comparison
        /// </summary>
        public FilteringOwners CompareObjectsOwnedBy
        {
            // The cast does not validate its input, so a stored integer with no matching enum
            // member comes back as an undefined enum value rather than failing.
            get { return (FilteringOwners)CompareObjectsOwnedByOption.Value; }
            set { CompareObjectsOwnedByOption.Value = (int)value; }
        }

        /// <summary>
        /// Specifies whether the object owners on the target must match the source for the comparison as matching
        /// </summary>
        public MatchingOwners MatchingObjOwners
        {
            // Defaults to RequireMatching, so owners must match unless the user changes this.
            get { return (MatchingOwners)MatchingObjOwnersOption.Value; }
            set { MatchingObjOwnersOption.Value = (int)value; }
        }
        #endregion

        #region Private members

        /// <summary>
        /// Filter mode on whether to include or exclude system user owner.
        /// </summary>
        private IntegerOption CompareObjectsOwnedByOption;

        /// <summary>
        /// Matching mode for object owners in schema comparison.
        /// </summary>
        private IntegerOption MatchingObjOwnersOption;
        #endregion
    }
}
