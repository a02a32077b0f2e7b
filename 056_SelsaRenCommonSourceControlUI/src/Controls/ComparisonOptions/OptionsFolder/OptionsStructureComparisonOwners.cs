/// <summary>
/// Defines two owner-handling enums at global scope, and a group that stores one value of each as
/// an integer option, converting between enum and int in each property. Both options default to the
/// value 2, which is AllOwners and MapOwners.
/// </summary>
public enum FilteringOwners : int
{
    CurrentOwner = 0,
    SelectedOwners = 1,
    AllOwners = 2,
}

public enum MatchingOwners : int
{
    EqualOwners = 0,
    IgnoreOwners = 1,
    MapOwners = 2,
}

namespace SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.OptionsFolder
{
    public class OptionsStructureComparisonOwners : OptionGroup
    {
        #region Private
        private IntegerOption CompareObjectsOwnedByOption;
        private IntegerOption MatchingObjOwnersOption;
        #endregion

        public OptionsStructureComparisonOwners()
        {
            CompareObjectsOwnedByOption = CreateIntegerOption("CompareObjectsOwnedBy", (int)FilteringOwners.AllOwners);
            MatchingObjOwnersOption = CreateIntegerOption("MatchingObjOwners", (int)MatchingOwners.MapOwners);
        }

        public FilteringOwners CompareObjectsOwnedBy
        {
            // The cast does not check range, so a stored 3 comes back as an unnamed
            // FilteringOwners value; the same holds for MatchingObjOwners below.
            get { return (FilteringOwners)CompareObjectsOwnedByOption.Value; }
            set { CompareObjectsOwnedByOption.Value = (int)value; }
        }

        public MatchingOwners MatchingObjOwners
        {
            get { return (MatchingOwners)MatchingObjOwnersOption.Value; }
            set { MatchingObjOwnersOption.Value = (int)value; }
        }
    }
}
