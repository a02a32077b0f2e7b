namespace SelsaRen.Diff.Engine.Options
{
    /// <summary>
    /// Options group that stored information about the core state of the platform.
    /// </summary>
    public class OptionsCoreState : OptionGroup
    {
        /// <summary>
        /// Constructor. Create the options registered in this collection.
        /// </summary>
        public OptionsCoreState()
        {
            // Stored under the key "MasterToTarget", not under a name matching LoadDataTables;
            // keep the key unchanged so saved values still load. The default is true.
            LoadDataTablesOption = CreateBooleanOption("MasterToTarget", true);
        }

        #region Public properties

        /// <summary>
        /// True if data tables should be loaded
        /// </summary>
        public bool LoadDataTables
        {
            get { return LoadDataTablesOption.Value; }
            set { LoadDataTablesOption.Value = value; }
        }

        #endregion

        #region Private members

        /// <summary>
        /// Option for loading data tables.
        /// </summary>
        private BooleanOption LoadDataTablesOption;
        #endregion
    }

    /// <summary>
    /// Options group for structure objects loading
    /// </summary>
    public class OptionsStructureLoadingObjects : OptionGroup
    {
        /// <summary>
        /// Constructor to initialize options
        /// </summary>
        public OptionsStructureLoadingObjects()
        {
        }
    }
}
