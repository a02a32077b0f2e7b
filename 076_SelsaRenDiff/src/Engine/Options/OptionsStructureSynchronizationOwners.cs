namespace SelsaRen.Diff.Engine.Options
{
    /// <summary>
    /// Options group for structure synchronization owners mode
    /// </summary>
    public class OptionsStructureSynchronizationOwners : OptionGroup
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public OptionsStructureSynchronizationOwners()
        {
            ManageOwnersOption = CreateBooleanOption("ManageOwners", false);
            // Stored as an integer and cast back to IncludingOwners, so changing the enum's
            // numeric values changes the meaning of saved settings.
            OwnersIncludingTypeOption = CreateIntegerOption("OwnersIncludingType", (int)IncludingOwners.ExcludeAlways);
        }

        #region Public properties

        /// <summary>
        /// True if owners should be managed during synchronization.
        /// </summary>
        public bool ManageOwners
        {
            get { return ManageOwnersOption.AsBoolean; }
            set { ManageOwnersOption.AsBoolean = value; }
        }

        /// <summary>
        /// Whether to include or exclude the selected owners
        /// </summary>
        public IncludingOwners OwnersIncludingType
        {
            get { return (IncludingOwners)OwnersIncludingTypeOption.Value; }
            set { OwnersIncludingTypeOption.Value = (int)value; }
        }
        #endregion

        #region Private members

        /// <summary>
        /// Option for "manage owners" mode
        /// </summary>
        private BooleanOption ManageOwnersOption;

        /// <summary>
        /// Option for owners filter type
        /// </summary>
        private IntegerOption OwnersIncludingTypeOption;
        #endregion
    }
}
