namespace SelsaRen.Diff.Engine.Options
{
    /// <summary>
    /// Structure comparison > Ignored > Others options.
    /// </summary>
    public class OptionsStructureComparisonIgnoredOthers : OptionGroup
    {
        /// <summary>
        /// Each field is the instance stored in OptionsList, so values loaded from XML show through
        /// these properties.
        /// </summary>
        private BooleanOption IgnoreANSIOptionsOption;
        private BooleanOption IgnoreAuthorizationOption;
        private BooleanOption IgnoreCaseInNamesOption;
        private BooleanOption IgnoreCaseOption;
        private BooleanOption IgnoreCommentsOption;
        private BooleanOption IgnoreDatabasePropertiesOption;
        private BooleanOption IgnoreDmlTriggersOrderOption;
        private BooleanOption IgnoreExtendedPropertiesOption;
        private BooleanOption IgnoreInvalidObjectsOption;
        private BooleanOption IgnoreNewObjectsOption;
        private BooleanOption IgnorePermissionsOption;
        private BooleanOption IgnoreReplicationTriggersOption;
        private BooleanOption IgnoreServerAndDatabaseInSynonymsOption;
        private BooleanOption IgnoreSpaceOption;
        private BooleanOption IgnoreSystemObjectsOption;
        private BooleanOption IgnoreWithEncryptionOption;

        /// <summary>
        /// Create a standard option group. Initialize all child options
        /// and set the default value.
        /// </summary>
        public OptionsStructureComparisonIgnoredOthers()
        {
            // The strings are the ids in the saved XML and the names SetOption expects; changing
            // one stops saved values from loading. IgnoreSpace, IgnoreCase, IgnoreInvalidObjects,
            // IgnoreSystemObjects and IgnoreDatabaseProperties default to true, the rest to false.
            this.IgnorePermissionsOption = CreateBooleanOption("IgnorePermissions", false);
            this.IgnoreANSIOptionsOption = CreateBooleanOption("IgnoreANSIOptions", false);
            // This is a separate switch from IgnoreCase, with a different default (false instead
            // of true).
            this.IgnoreCaseInNamesOption = CreateBooleanOption("IgnoreCaseInNames", false);
            this.IgnoreWithEncryptionOption = CreateBooleanOption("IgnoreWithEncryption", false);
            this.IgnoreExtendedPropertiesOption = CreateBooleanOption("IgnoreExtendedProperties", false);
            this.IgnoreAuthorizationOption = CreateBooleanOption("IgnoreAuthorization", false);
            this.IgnoreCommentsOption = CreateBooleanOption("IgnoreComments", false);
            this.IgnoreSpaceOption = CreateBooleanOption("IgnoreSpace", true);
            this.IgnoreCaseOption = CreateBooleanOption("IgnoreCase", true);
            this.IgnoreInvalidObjectsOption = CreateBooleanOption("IgnoreInvalidObjects", true);
            this.IgnoreReplicationTriggersOption = CreateBooleanOption("IgnoreReplicationTriggers", false);
            this.IgnoreDmlTriggersOrderOption = CreateBooleanOption("IgnoreDmlTriggersOrder", false);
            this.IgnoreSystemObjectsOption = CreateBooleanOption("IgnoreSystemObjects", true);
            this.IgnoreServerAndDatabaseInSynonymsOption = CreateBooleanOption("IgnoreServerAndDatabaseInSynonyms", false);
            this.IgnoreDatabasePropertiesOption = CreateBooleanOption("IgnoreDatabaseProperties", true);
            this.IgnoreNewObjectsOption = CreateBooleanOption("IgnoreNewObjects", false);
        }

        /// <summary>
        /// Gets / Sets the value of IgnoreANSIOptions option
        /// </summary>
        public bool IgnoreANSIOptions
        {
            get
            {
                return IgnoreANSIOptionsOption.Value;
            }

            set
            {
                IgnoreANSIOptionsOption.Value = value;
            }
        }

        /// <summary>
        /// Gets / Sets the value of IgnoreAuthorization option
        /// </summary>
        public bool IgnoreAuthorization
        {
            get
            {
                return IgnoreAuthorizationOption.Value;
            }

            set
            {
                IgnoreAuthorizationOption.Value = value;
            }
        }

        /// <summary>
        /// Gets / Sets the value of IgnoreCase option
        /// </summary>
        public bool IgnoreCase
        {
            get
            {
                return IgnoreCaseOption.Value;
            }

            set
            {
                IgnoreCaseOption.Value = value;
            }
        }

        /// <summary>
        /// Gets / Sets the value of IgnoreCaseInNames option
        /// </summary>
        public bool IgnoreCaseInNames
        {
            get
            {
                return IgnoreCaseInNamesOption.Value;
            }

            set
            {
                IgnoreCaseInNamesOption.Value = value;
            }
        }

        /// <summary>
        /// Gets / Sets the value of IgnoreComments option
        /// </summary>
        public bool IgnoreComments
        {
            get
            {
                return IgnoreCommentsOption.Value;
            }

            set
            {
                IgnoreCommentsOption.Value = value;
            }
        }

        /// <summary>
        /// Get / Sets the value of IgnoreDatabaseProperties option
        /// </summary>
        public bool IgnoreDatabaseProperties
        {
            get
            {
                return IgnoreDatabasePropertiesOption.Value;
            }

            set
            {
                IgnoreDatabasePropertiesOption.Value = value;
            }
        }

        /// <summary>
        /// Gets / Sets the value of IgnoreDmlTriggersOrder option
        /// </summary>
        public bool IgnoreDmlTriggersOrder
        {
            get
            {
                return IgnoreDmlTriggersOrderOption.Value;
            }

            set
            {
                IgnoreDmlTriggersOrderOption.Value = value;
            }
        }

        /// <summary>
        /// Gets / Sets the value of IgnoreExtendedProperties option
        /// </summary>
        public bool IgnoreExtendedProperties
        {
            get
            {
                return IgnoreExtendedPropertiesOption.Value;
            }

            set
            {
                IgnoreExtendedPropertiesOption.Value = value;
            }
        }

        /// <summary>
        /// Gets / Sets the value of IgnoreInvalidObjects option
        /// </summary>
        public bool IgnoreInvalidObjects
        {
            get
            {
                return IgnoreInvalidObjectsOption.Value;
            }

            set
            {
                IgnoreInvalidObjectsOption.Value = value;
            }
        }

        /// <summary>
        /// Gets / Sets the value of IgnoreNewObjects option
        /// </summary>
        public bool IgnoreNewObjects
        {
           get
            {
                return IgnoreNewObjectsOption.Value;
            }

            set
            {
                IgnoreNewObjectsOption.Value = value;
            }
        }

        /// <summary>
        /// Gets / Sets the value of IgnorePermissions option
        /// </summary>
        public bool IgnorePermissions
        {
            get
            {
                return IgnorePermissionsOption.Value;
            }

            set
            {
                IgnorePermissionsOption.Value = value;
            }
        }

        /// <summary>
        ///  Gets / Sets the value of IgnoreReplicationTriggers option.
        /// </summary>
        public bool IgnoreReplicationTriggers
        {
            get
            {
                return IgnoreReplicationTriggersOption.Value;
            }

            set
            {
                IgnoreReplicationTriggersOption.Value = value;
            }
        }

        /// <summary>
        /// Gets / Sets the value of IgnoreServerAndDatabaseInSynonyms option.
        /// </summary>
        public bool IgnoreServerAndDatabaseInSynonyms
        {
            get
            {
                // AsBoolean and BooleanOption.Value both test for "1" and write "1"/"0", so this
                // gives the same result as the other properties.
                return IgnoreServerAndDatabaseInSynonymsOption.AsBoolean;
            }

            set
            {
                IgnoreServerAndDatabaseInSynonymsOption.AsBoolean = value;
            }
        }

        /// <summary>
        /// Gets / Sets the value of IgnoreSpace option
        /// </summary>
        public bool IgnoreSpace
        {
            get
            {
                return IgnoreSpaceOption.Value;
            }

            set
            {
                IgnoreSpaceOption.Value = value;
            }
        }

        /// <summary>
        /// Gets / Sets the value of IgnoreSystemObjects option
        /// </summary>
        public bool IgnoreSystemObjects
        {
            get
            {
                // Same text test as Value. The option still defaults to true through the
                // constructor.
                return IgnoreSystemObjectsOption.AsBoolean;
            }

            set
            {
                IgnoreSystemObjectsOption.AsBoolean = value;
            }
        }

        /// <summary>
        /// Gets / Sets the value of IgnoreWithEncryption option
        /// </summary>
        public bool IgnoreWithEncryption
        {
            get
            {
                return IgnoreWithEncryptionOption.Value;
            }

            set
            {
                IgnoreWithEncryptionOption.Value = value;
            }
        }
    } // OptionsStructureComparisonIgnoredOthers
}
