namespace SelsaRen.SourceControl.Presentation.Options
{
    /// <summary>
    /// Holds database info
    /// </summary>
    internal class DatabaseInfo
    {
        /// <summary>
        /// Keeps the state, server, database and source control system as given; NewServer stays
        /// null with this overload.
        /// </summary>
        public DatabaseInfo(bool checkedState, string server, string database, string scSystem)
        {
            this.Checked = checkedState;
            this.Server = server;
            this.Database = database;
            this.SourceControlSystem = scSystem;
        }
        
        /// <summary>
        /// Use this overload when the user picks a different server to link to; the first four
        /// values are set by the shorter constructor before NewServer.
        /// </summary>
        public DatabaseInfo(bool checkedState, string server, string database, string scSystem, string newSqlServer)
          : this(checkedState,server,database,scSystem)
        {
            this.NewServer = newSqlServer;
        }
               
        /// <summary>
        /// Database checked state
        /// </summary>
        public bool Checked { get; set; }

        /// <summary>
        /// Database name
        /// </summary>
        public string Database { get; set; }

        /// <summary>
        /// Server name
        /// </summary>
        public string Server { get; set; }

        /// <summary>
        /// Source Control system the database is linked to
        /// </summary>
        public string SourceControlSystem { get; set; }

        /// <summary>
        /// New server when to link where user select different server
        /// </summary>
        public string NewServer { get; set; }
    }
}
