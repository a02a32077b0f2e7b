namespace SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations
{
    /// <summary>
    /// Provides a reference to a trigger with the schema where it's located and the database frame of reference (irrelevant for actual database, used for change tracking)
    /// </summary>
    public class TriggerDefinition
    {
        /// <summary>
        /// Get or sets the database name (for change tracking)
        /// </summary>
        public string DatabaseName
        {
            set;
            get;
        }
        /// <summary>
        /// Gets or sets the database schema
        /// </summary>
        public string SchemaName
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the name of the trigger
        /// </summary>
        public string TriggerName
        {
            get;
            set;
        }
    }
}
