namespace SelsaRen.Diff.Engine.Options
{
    /// <summary>
    /// Options group for structure synchronization
    /// </summary>
    public class OptionsStructureSynchronization : OptionGroup
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public OptionsStructureSynchronization()
        {
            IncludeDependentObjectsOption = CreateBooleanOption("IncludeDependentObjects", true);
            UseDropCreateInsteadOfAlterOption = CreateBooleanOption("UseDropCreateInsteadOfAlter", false);
            UseDropCreateInsteadOfAlterTablesOption = CreateBooleanOption("UseDropCreateInsteadOfAlterTables", false);
            DisableDdlTriggersOption = CreateBooleanOption("DisableDdlTriggers", false);
            // This option is not kept in a field; it is registered only by name and found later
            // through strScriptUseForDatabase, so that constant and this call must stay in step.
            CreateBooleanOption(strScriptUseForDatabase,true);
            CheckForExistenceOption = CreateBooleanOption("CheckForExistence", false);
            AddWithEncryptionOption = CreateBooleanOption("AddWithEncryption", false);
            // Defaults to true, so a failing pre-processing script does not stop synchronization
            // unless the user changes this.
            IgnorePreProcessingScriptFailureOption = CreateBooleanOption("IgnorePreProcessingScriptFailure", true);
        }

        #region Public properties

        /// <summary>
        /// True if the With Encryption clause should be added to scripted programmability
        /// </summary>
        public bool AddWithEncryption
        {
            // Some options in this group are read through AsBoolean and others through Value; both
            // refer to the same stored option.
            get { return AddWithEncryptionOption.AsBoolean; }
            set { AddWithEncryptionOption.AsBoolean = value; }
        }

        /// <summary>
        /// True if 'check for existence' clauses should be added to the script
        /// </summary>
        public bool CheckForExistence
        {
            get { return CheckForExistenceOption.AsBoolean; }
            set { CheckForExistenceOption.AsBoolean = value; }
        }

        /// <summary>
        /// Indicates if database schema change (DDL) triggers have to be disabled for execution time
        /// </summary>
        public bool DisableDdlTriggers
        {
            get { return DisableDdlTriggersOption.Value; }
            set { DisableDdlTriggersOption.Value = value; }
        }

        /// <summary>
        /// True if failure of the custom pre-processing script does not prevent the synchronization to proceed
        /// </summary>
        public bool IgnorePreProcessingScriptFailure
        {
            get { return IgnorePreProcessingScriptFailureOption.AsBoolean; }
            set { IgnorePreProcessingScriptFailureOption.AsBoolean = value; }
        }

        /// <summary>
        /// True if dependent objects should be included in script for objects recreation
        /// </summary>
        public bool IncludeDependentObjects
        {
            get { return IncludeDependentObjectsOption.Value; }
            set { IncludeDependentObjectsOption.Value = value; }
        }

        /// <summary>
        /// True if "USE Database" command should be added to the scripts.
        /// </summary>
        public bool ScriptUseForDatabase
        {
            // Looks the option up by name on each access instead of using a field; this depends on
            // the registration in the constructor.
            get { return GetOptionAsBoolean(strScriptUseForDatabase); }
            set { GetOption(strScriptUseForDatabase).AsBoolean = value; }
        }

        /// <summary>
        /// True if an object should be dropped and recreated instead of altered.
        /// </summary>
        public bool UseDropCreateInsteadOfAlter
        {
            get { return UseDropCreateInsteadOfAlterOption.Value; }
            set { UseDropCreateInsteadOfAlterOption.Value = value; }
        }

        /// <summary>
        /// If true, tables should be dropped and recreated instead of altered.
        /// </summary>
        public bool UseDropCreateInsteadOfAlterTables
        {
            get { return UseDropCreateInsteadOfAlterTablesOption.Value; }
            set { UseDropCreateInsteadOfAlterTablesOption.Value = value; }
        }
        #endregion

        #region Private members

        /// <summary>
        /// Option for module With Encryption clause inclusion
        /// </summary>
        private BooleanOption AddWithEncryptionOption;

        /// <summary>
        /// Option for 'check for existence' handling
        /// </summary>
        private BooleanOption CheckForExistenceOption;

        /// <summary>
        /// If true, DDL triggers of the target database will be disabled for the time of synchronizing.
        /// </summary>
        private BooleanOption DisableDdlTriggersOption;
        private BooleanOption IgnorePreProcessingScriptFailureOption;
        private BooleanOption IncludeDependentObjectsOption;
        /// <summary>
        /// Key of the option that is registered without a backing field; it is shared by the
        /// constructor and ScriptUseForDatabase.
        /// </summary>
        private const string strScriptUseForDatabase = "ScriptUseForDatabase";

        /// <summary>
        /// If true, an object should be dropped and recreated instead of altered.
        /// </summary>
        private BooleanOption UseDropCreateInsteadOfAlterOption;

        /// <summary>
        /// If true, tables should be dropped and recreated instead of altered.
        /// </summary>
        private BooleanOption UseDropCreateInsteadOfAlterTablesOption;
        #endregion
    }
}
