/*
 * Collects sixteen boolean switches that tell the structure comparison what to ignore, each backed
 * by a named option in the base group's table. The constructor registers every option with its
 * default. The typed properties read and write the option's "1"/"0" string, while the base AsXml
 * and SetDefaults work over the whole table. Since Name is not overridden, saved XML uses the
 * OptionGroup element name with this class name as its id.
 */
namespace SelsaRen.Diff.Engine.Options
{
    public class OptionsStructureComparisonIgnoredOthers : OptionGroup
    {
        private BooleanOption IgnoreNewObjectsOption;
        private BooleanOption IgnoreDatabasePropertiesOption;
        private BooleanOption IgnorePermissionsOption;
        private BooleanOption IgnoreANSIOptionsOption;
        private BooleanOption IgnoreCaseInNamesOption;
        private BooleanOption IgnoreAuthorizationOption;
        private BooleanOption IgnoreWithEncryptionOption;
        private BooleanOption IgnoreExtendedPropertiesOption;
        private BooleanOption IgnoreCommentsOption;
        private BooleanOption IgnoreSystemObjectsOption;
        private BooleanOption IgnoreServerAndDatabaseInSynonymsOption;
        private BooleanOption IgnoreSpaceOption;
        private BooleanOption IgnoreCaseOption;
        private BooleanOption IgnoreInvalidObjectsOption;
        private BooleanOption IgnoreReplicationTriggersOption;
        private BooleanOption IgnoreDmlTriggersOrderOption;

        /// <summary>
        /// Creation order need not match field order: options are keyed by name in a Hashtable,
        /// whose enumeration order, and so the order of saved XML entries, does not follow
        /// insertion. Five options start true (IgnoreSpace, IgnoreCase, IgnoreInvalidObjects,
        /// IgnoreSystemObjects, IgnoreDatabaseProperties); the rest start false.
        /// </summary>
        public OptionsStructureComparisonIgnoredOthers()
        {
            // A repeated name would make the Hashtable throw and the constructor fail, so each
            // string must be distinct and must match the id used in saved XML.
            IgnorePermissionsOption = CreateBooleanOption("IgnorePermissions", false);
            IgnoreANSIOptionsOption = CreateBooleanOption("IgnoreANSIOptions", false);
            IgnoreCaseInNamesOption = CreateBooleanOption("IgnoreCaseInNames", false);
            IgnoreWithEncryptionOption = CreateBooleanOption("IgnoreWithEncryption", false);
            IgnoreExtendedPropertiesOption = CreateBooleanOption("IgnoreExtendedProperties", false);
            IgnoreAuthorizationOption = CreateBooleanOption("IgnoreAuthorization", false);
            IgnoreCommentsOption = CreateBooleanOption("IgnoreComments", false);
            IgnoreSpaceOption = CreateBooleanOption("IgnoreSpace", true);
            IgnoreCaseOption = CreateBooleanOption("IgnoreCase", true);
            IgnoreInvalidObjectsOption = CreateBooleanOption("IgnoreInvalidObjects", true);
            IgnoreReplicationTriggersOption = CreateBooleanOption("IgnoreReplicationTriggers", false);
            IgnoreDmlTriggersOrderOption = CreateBooleanOption("IgnoreDmlTriggersOrder", false);
            IgnoreSystemObjectsOption = CreateBooleanOption("IgnoreSystemObjects", true);
            IgnoreServerAndDatabaseInSynonymsOption = CreateBooleanOption("IgnoreServerAndDatabaseInSynonyms", false);
            IgnoreDatabasePropertiesOption = CreateBooleanOption("IgnoreDatabaseProperties", true);
            // IgnoreNewObjects is registered last but exposed first; the order of properties has
            // no effect on how options are stored.
            IgnoreNewObjectsOption = CreateBooleanOption("IgnoreNewObjects", false);
        }

        /// <summary>
        /// Reads true only when the stored text is "1"; a loaded val such as "true" or an empty
        /// string reads as false.
        /// </summary>
        public bool IgnoreNewObjects
        {
            get { return IgnoreNewObjectsOption.Value; }
            set { IgnoreNewObjectsOption.Value = value; }
        }

        public bool IgnoreDatabaseProperties
        {
            get { return IgnoreDatabasePropertiesOption.Value; }
            set { IgnoreDatabasePropertiesOption.Value = value; }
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

        /// <summary>
        /// AsBoolean and BooleanOption.Value use the same "1"/"0" encoding, so these two properties
        /// behave like the others.
        /// </summary>
        public bool IgnoreSystemObjects
        {
            get { return IgnoreSystemObjectsOption.AsBoolean; }
            set { IgnoreSystemObjectsOption.AsBoolean = value; }
        }

        public bool IgnoreServerAndDatabaseInSynonyms
        {
            get { return IgnoreServerAndDatabaseInSynonymsOption.AsBoolean; }
            set { IgnoreServerAndDatabaseInSynonymsOption.AsBoolean = value; }
        }

        /// <summary>
        /// Example: loading an Option element with id "IgnoreSpace" and val "0" under an
        /// OptionGroup element calls SetOption with the string "0", after which this returns false
        /// until SetDefaults resets it to true.
        /// </summary>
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

        public bool IgnoreInvalidObjects
        {
            get { return IgnoreInvalidObjectsOption.Value; }
            set { IgnoreInvalidObjectsOption.Value = value; }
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
