/*
 * Holds the general comparison settings as seven named boolean options kept in the base group's
 * table. Each typed property reads or writes its option's stored "1" or "0" string. Because Name
 * is not overridden, the group's AsXml writes an OptionGroup element whose id is this class name.
 * Loading XML with that element name sets each option whose id is found and skips the rest.
 */
namespace SelsaRen.Diff.Engine.Options
{
    public class OptionsCommonGeneral : OptionGroup
    {
        private BooleanOption IncludeErrorOption;
        private BooleanOption AutoCompareOption;
        private BooleanOption ShowSystemDatabaseOption;
        private BooleanOption IgnoreOptionsOption;
        private BooleanOption TreatListAsExcludeOption;
        private BooleanOption TreatFilterAsExcludeOption;
        private BooleanOption TreatSyncListAsExcludeOption;

        /// <summary>
        /// Each name must be unique: the base table's Add throws on a repeated key, so adding an
        /// option twice here would make the constructor fail. Only IncludeError and
        /// ShowSystemDatabase start true, and SetDefaults returns every option to these values.
        /// </summary>
        public OptionsCommonGeneral()
        {
            IncludeErrorOption = CreateBooleanOption("IncludeError", true);
            AutoCompareOption = CreateBooleanOption("AutoCompare", false);
            IgnoreOptionsOption = CreateBooleanOption("IgnoreOptions", false);
            TreatListAsExcludeOption = CreateBooleanOption("TreatListAsExclude", false);
            TreatFilterAsExcludeOption = CreateBooleanOption("TreatFilterAsExclude", false);
            TreatSyncListAsExcludeOption = CreateBooleanOption("TreatSyncListAsExclude", false);
            ShowSystemDatabaseOption = CreateBooleanOption("ShowSystemDatabase", true);
        }

        public bool IncludeError
        {
            // True only when the stored string is exactly "1", so a loaded val of "true" reads as
            // false.
            get { return IncludeErrorOption.Value; }
            set { IncludeErrorOption.Value = value; }
        }

        public bool AutoCompare
        {
            get { return AutoCompareOption.Value; }
            set { AutoCompareOption.Value = value; }
        }

        public bool ShowSystemDatabase
        {
            get { return ShowSystemDatabaseOption.Value; }
            set { ShowSystemDatabaseOption.Value = value; }
        }

        public bool IgnoreOptions
        {
            get { return IgnoreOptionsOption.Value; }
            set { IgnoreOptionsOption.Value = value; }
        }

        public bool TreatListAsExclude
        {
            get { return TreatListAsExcludeOption.Value; }
            set { TreatListAsExcludeOption.Value = value; }
        }

        public bool TreatFilterAsExclude
        {
            get { return TreatFilterAsExcludeOption.Value; }
            set { TreatFilterAsExcludeOption.Value = value; }
        }

        public bool TreatSyncListAsExclude
        {
            get { return TreatSyncListAsExcludeOption.Value; }
            set { TreatSyncListAsExcludeOption.Value = value; }
        }
    }
}
