/*
 * Stores whether owners are managed, off by default, and an owner-inclusion mode kept as an
 * integer option and exposed as an IncludingOwners value.
 */
namespace SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.OptionsFolder
{
    public class OptionsStructureSynchronizationOwners : OptionGroup
    {
        #region Private
        private BooleanOption ManageOwnersOption;
        private IntegerOption OwnersIncludingTypeOption;
        #endregion

        public OptionsStructureSynchronizationOwners()
        {
            ManageOwnersOption = CreateBooleanOption("ManageOwners", false);
            // The default 1 is cast to SelsaRen.Common.Scripting.IncludingOwners by the property
            // below, so it depends on that enum's numbering.
            OwnersIncludingTypeOption = CreateIntegerOption("OwnersIncludingType", 1);
        }

        public bool ManageOwners
        {
            get { return ManageOwnersOption.AsBoolean; }
            set { ManageOwnersOption.AsBoolean = value; }
        }

        public SelsaRen.Common.Scripting.IncludingOwners OwnersIncludingType
        {
            // The cast does not validate, so any stored integer comes back as an IncludingOwners
            // value whether or not that value is named.
            get { return (SelsaRen.Common.Scripting.IncludingOwners)OwnersIncludingTypeOption.Value; }
            set { OwnersIncludingTypeOption.Value = (int)value; }
        }
    }
}
