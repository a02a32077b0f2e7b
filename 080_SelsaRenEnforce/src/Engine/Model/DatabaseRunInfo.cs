namespace SelsaRen.Enforce.Engine.Model
{
    /// <summary>
    /// Holds information related to the stats of a Database.
    /// </summary>
    public class DatabaseRunInfo : RunInfoBase
    {
        /// <summary>
        /// Constructor for the DatabaseRunInfo.
        /// </summary>
        public DatabaseRunInfo(string name) : base(name) { }
        /// <summary>
        /// Database name.
        /// </summary>
        public string DatabaseName
        {
            get
            {
                // This returns the base Name, so the two always agree and it cannot be set
                // separately.
                return Name;
            }
        }
    }
}
