/*
 * Holds seven on/off synchronization switches, each created in the constructor with a key and a
 * default. Six are kept in fields and reached through Value or AsBoolean. ScriptUseForDatabase has
 * no field and is looked up by its key on every access instead. IncludeDependentObjects and
 * ScriptUseForDatabase start on.
 */
namespace SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.OptionsFolder
{
    public class OptionsStructureSynchronization : OptionGroup
    {
        #region Private
        /// <summary>
        /// Shared by the creating call and both accessors of ScriptUseForDatabase, so the key
        /// cannot drift between where the option is made and where it is found.
        /// </summary>
        private const string strScriptUseForDatabase = "ScriptUseForDatabase";

        private BooleanOption IncludeDependentObjectsOption, UseDropCreateInsteadOfAlterOption, UseDropCreateInsteadOfAlterTablesOption;
        private BooleanOption DisableDdlTriggersOption, CheckForExistenceOption, AddWithEncryptionOption;
        #endregion

        public OptionsStructureSynchronization()
        {
            IncludeDependentObjectsOption = CreateBooleanOption("IncludeDependentObjects", true);
            UseDropCreateInsteadOfAlterOption = CreateBooleanOption("UseDropCreateInsteadOfAlter", false);
            UseDropCreateInsteadOfAlterTablesOption = CreateBooleanOption("UseDropCreateInsteadOfAlterTables", false);
            DisableDdlTriggersOption = CreateBooleanOption("DisableDdlTriggers", false);
            // The returned option is discarded; the property below reaches it again through
            // GetOption with the same key.
            CreateBooleanOption(strScriptUseForDatabase, true);
            CheckForExistenceOption = CreateBooleanOption("CheckForExistence", false);
            AddWithEncryptionOption = CreateBooleanOption("AddWithEncryption", false);
        }

        public bool IncludeDependentObjects
        {
            get { return IncludeDependentObjectsOption.Value; }
            set { IncludeDependentObjectsOption.Value = value; }
        }

        public bool UseDropCreateInsteadOfAlter
        {
            get { return UseDropCreateInsteadOfAlterOption.Value; }
            set { UseDropCreateInsteadOfAlterOption.Value = value; }
        }

        public bool UseDropCreateInsteadOfAlterTables
        {
            get { return UseDropCreateInsteadOfAlterTablesOption.Value; }
            set { UseDropCreateInsteadOfAlterTablesOption.Value = value; }
        }

        public bool DisableDdlTriggers
        {
            get { return DisableDdlTriggersOption.Value; }
            set { DisableDdlTriggersOption.Value = value; }
        }

        public bool ScriptUseForDatabase
        {
            // The getter uses GetOptionAsBoolean and the setter GetOption(...).AsBoolean, and both
            // rely on the option created under this key in the constructor.
            get { return GetOptionAsBoolean(strScriptUseForDatabase); }
            set { GetOption(strScriptUseForDatabase).AsBoolean = value; }
        }

        public bool CheckForExistence
        {
            // Uses AsBoolean, as does AddWithEncryption, while the first four properties use
            // Value.
            get { return CheckForExistenceOption.AsBoolean; }
            set { CheckForExistenceOption.AsBoolean = value; }
        }  

        public bool AddWithEncryption 
        {
            get { return AddWithEncryptionOption.AsBoolean; }
            set { AddWithEncryptionOption.AsBoolean = value; }
        }  
    }
}
