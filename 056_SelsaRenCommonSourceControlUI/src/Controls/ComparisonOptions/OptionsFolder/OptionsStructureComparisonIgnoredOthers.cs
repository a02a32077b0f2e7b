/*
 * Holds a group of twelve on/off switches that decide which kinds of difference a structure
 * comparison disregards, such as comments, whitespace, case, permissions and system objects. The
 * constructor builds every switch through the inherited CreateBooleanOption from a key string and
 * a default, and stores each returned BooleanOption in a private field. Each public bool property
 * then reads or writes that field's option. The properties keep no state of their own, so every
 * read and write goes to the option object. Only IgnoreCase and IgnoreSystemObjects start out
 * true.
 */
namespace SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.OptionsFolder
{
    public class OptionsStructureComparisonIgnoredOthers : OptionGroup
    {
        #region Private
        private BooleanOption IgnorePermissionsOption, IgnoreANSIOptionsOption, IgnoreCaseInNamesOption;
        private BooleanOption IgnoreAuthorizationOption, IgnoreWithEncryptionOption, IgnoreExtendedPropertiesOption;
        private BooleanOption IgnoreCommentsOption, IgnoreSystemObjectsOption, IgnoreSpaceOption, IgnoreCaseOption;
        private BooleanOption IgnoreReplicationTriggersOption, IgnoreDmlTriggersOrderOption;
        #endregion

        /// <summary>
        /// Each of the twelve fields is assigned once here and nowhere else, and the properties
        /// dereference them directly, assuming none is null.
        /// </summary>
        public OptionsStructureComparisonIgnoredOthers()
        {
            IgnoreCommentsOption = CreateBooleanOption("IgnoreComments", false);
            IgnoreSpaceOption = CreateBooleanOption("IgnoreSpace", false);
            // Case differences are disregarded by default, so a caller that wants case-sensitive
            // comparison must clear this.
            IgnoreCaseOption = CreateBooleanOption("IgnoreCase", true);
            IgnoreWithEncryptionOption = CreateBooleanOption("IgnoreWithEncryption", false);
            IgnorePermissionsOption = CreateBooleanOption("IgnorePermissions", false);
            IgnoreANSIOptionsOption = CreateBooleanOption("IgnoreANSIOptions", false);
            IgnoreCaseInNamesOption = CreateBooleanOption("IgnoreCaseInNames", false);
            IgnoreExtendedPropertiesOption = CreateBooleanOption("IgnoreExtendedProperties", false);
            IgnoreAuthorizationOption = CreateBooleanOption("IgnoreAuthorization", false);
            IgnoreReplicationTriggersOption = CreateBooleanOption("IgnoreReplicationTriggers", false);
            IgnoreDmlTriggersOrderOption = CreateBooleanOption("IgnoreDmlTriggersOrder", false);
            // Defaults to true, the only switch in this group besides IgnoreCase that starts on.
            IgnoreSystemObjectsOption = CreateBooleanOption("IgnoreSystemObjects", true);
        }

        public bool IgnorePermissions
        {
            get { return IgnorePermissionsOption.Value; }
            set { IgnorePermissionsOption.Value = value; }
        }

        public bool IgnoreANSIOptions
        {
            get { return IgnoreANSIOptionsOption.Value; }
            set { IgnoreANSIOptionsOption.Value = value; }
        }

        public bool IgnoreCaseInNames
        {
            get { return IgnoreCaseInNamesOption.Value; }
            set { IgnoreCaseInNamesOption.Value = value; }
        }

        public bool IgnoreAuthorization
        {
            get { return IgnoreAuthorizationOption.Value; }
            set { IgnoreAuthorizationOption.Value = value; }
        }

        public bool IgnoreWithEncryption
        {
            get { return IgnoreWithEncryptionOption.Value; }
            set { IgnoreWithEncryptionOption.Value = value; }
        }

        public bool IgnoreExtendedProperties
        {
            get { return IgnoreExtendedPropertiesOption.Value; }
            set { IgnoreExtendedPropertiesOption.Value = value; }
        }

        public bool IgnoreComments
        {
            get { return IgnoreCommentsOption.Value; }
            set { IgnoreCommentsOption.Value = value; }
        }

        public bool IgnoreSystemObjects
        {
            // Reads and writes through AsBoolean rather than Value, unlike every other property in
            // this class; both are members of BooleanOption.
            get { return IgnoreSystemObjectsOption.AsBoolean; }
            set { IgnoreSystemObjectsOption.AsBoolean = value; }
        }

        public bool IgnoreSpace
        {
            get { return IgnoreSpaceOption.Value; }
            set { IgnoreSpaceOption.Value = value; }
        }

        public bool IgnoreCase
        {
            get { return IgnoreCaseOption.Value; }
            set { IgnoreCaseOption.Value = value; }
        }

        public bool IgnoreReplicationTriggers
        {
            get { return IgnoreReplicationTriggersOption.Value; }
            set { IgnoreReplicationTriggersOption.Value = value; }
        }

        public bool IgnoreDmlTriggersOrder
        {
            get { return IgnoreDmlTriggersOrderOption.Value; }
            set { IgnoreDmlTriggersOrderOption.Value = value; }
        }
    }
}
