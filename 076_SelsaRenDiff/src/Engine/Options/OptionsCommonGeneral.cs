namespace SelsaRen.Diff.Engine.Options
{
    /// <summary>
    /// Common > General options.
    /// </summary>
    public class OptionsCommonGeneral : OptionGroup
    {
        /// <summary>
        /// Each field is the same instance stored in OptionsList under its name, so values loaded
        /// from XML show through these properties.
        /// </summary>
        private BooleanOption AutoCompareOption;
        private BooleanOption IgnoreOptionsOption;
        private BooleanOption IncludeErrorOption;
        private BooleanOption ShowSystemDatabaseOption;
        private BooleanOption TreatFilterAsExcludeOption;
        private BooleanOption TreatListAsExcludeOption;
        private BooleanOption TreatSyncListAsExcludeOption;

        /// <summary>
        /// Create a standard option group. Initialize all child options
        /// and set the default value.
        /// </summary>
        public OptionsCommonGeneral()
        {
            // The strings are the ids in the saved XML; changing one stops saved values for it
            // from loading. IncludeError and ShowSystemDatabase default to true, the rest to
            // false.
            this.IncludeErrorOption = CreateBooleanOption("IncludeError", true);
            this.AutoCompareOption = CreateBooleanOption("AutoCompare", false);
            this.IgnoreOptionsOption = CreateBooleanOption("IgnoreOptions", false);
            this.TreatListAsExcludeOption = CreateBooleanOption("TreatListAsExclude", false);
            this.TreatFilterAsExcludeOption = CreateBooleanOption("TreatFilterAsExclude", false);
            this.TreatSyncListAsExcludeOption = CreateBooleanOption("TreatSyncListAsExclude", false);
            this.ShowSystemDatabaseOption = CreateBooleanOption("ShowSystemDatabase", true);
        }

        /// <summary>
        /// Gets / Sets the value of AutoCompare option
        /// </summary>
        public bool AutoCompare
        {
            get
            {
                // Reads the option's text, where only "1" is true.
                return AutoCompareOption.Value;
            }

            set
            {
                AutoCompareOption.Value = value;
            }
        }

        /// <summary>
        /// Gets / Sets the value of IgnoreOptions option
        /// </summary>
        public bool IgnoreOptions
        {
            get
            {
                return IgnoreOptionsOption.Value;
            }

            set
            {
                IgnoreOptionsOption.Value = value;
            }
        }

        /// <summary>
        /// Gets / Sets the value of IncludeError option
        /// </summary>
        public bool IncludeError
        {
            get
            {
                return IncludeErrorOption.Value;
            }

            set
            {
                IncludeErrorOption.Value = value;
            }
        }

        /// <summary>
        /// Gets / Sets the value of ShowSystemDatabase option
        /// </summary>
        public bool ShowSystemDatabase
        {
            get
            {
                return this.ShowSystemDatabaseOption.Value;
            }

            set
            {
                this.ShowSystemDatabaseOption.Value = value;
            }
        }

        /// <summary>
        /// Gets / Sets the value of TreatFilterAsExclude option
        /// </summary>
        public bool TreatFilterAsExclude
        {
            get
            {
                return TreatFilterAsExcludeOption.Value;
            }

            set
            {
                TreatFilterAsExcludeOption.Value = value;
            }
        }

        /// <summary>
        /// Gets / Sets the value of TreatListAsExclude option
        /// </summary>
        public bool TreatListAsExclude
        {
            get
            {
                return TreatListAsExcludeOption.Value;
            }

            set
            {
                TreatListAsExcludeOption.Value = value;
            }
        }

        /// <summary>
        /// Gets / Sets the value of TreatSyncListAsExclude option
        /// </summary>
        public bool TreatSyncListAsExclude
        {
            get
            {
                return TreatSyncListAsExcludeOption.Value;
            }
            set
            {
                TreatSyncListAsExcludeOption.Value = value;
            }
        }
    }
}
