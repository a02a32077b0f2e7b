namespace SelsaRen.Search.Ssms.SsmsLibrary
{
    /// <summary>
    /// Constants values of object explorer menu commands.
    /// </summary>
    public static class SsmsCommandIDs
    {
        /// <summary>Constant that defines the command Id NewConnection. Appears in Object Explorer Menu</summary>
        public static readonly int NewConnection = 513;

        /// <summary>Constant that defines the command Id Stop. Appears in Object Explorer Menu</summary>
        public static readonly int Stop = 514;
        
        /// <summary>New Query Connection Command ID</summary>
        public static readonly int ConnectQueryToRegSvr = 528;

        #region Show and register server 
        /// <summary>
        /// Constants values of object explorer menu commands identifies. 
        /// Menu are in Tools Menu
        /// </summary>
        public static readonly int ShowExplorer = 512;

        /// <summary>Constant that defines the command Id ShowRegisteredServers. Appears in Object Explorer Menu</summary>
        public static readonly int ShowRegisteredServers = 768;

        /// <summary>Command for DTS registered servers</summary>
        public static readonly int DtsRegisteredServers = 549;

        /// <summary>Command for DTS registered servers in view toolbar</summary>
        public static readonly int DtsRegisteredServersInView = 560;

        /// <summary>Command for OLAP registered servers</summary>
        public static readonly int OlapRegisteredServers = 546;

        /// <summary>Command for OLAP registered servers in view toolbar</summary>
        public static readonly int OlapRegisteredServersInView = 551;

        /// <summary>Command for report registered servers</summary>
        public static readonly int ReportRegisteredServers = 548;

        /// <summary>Command for report registered servers in view toolbar</summary>
        public static readonly int ReportRegisteredServersInView = 553;

        /// <summary>Command for CE registered servers</summary>
        public static readonly int SqlCeRegisteredServers = 547;

        /// <summary>Command for CE registered servers in view toolbar</summary>
        public static readonly int SqlCeRegisteredServersInView = 552;

        /// <summary>Command for SQL registered servers</summary>
        public static readonly int SqlRegisteredServers = 545;

        /// <summary>Command for SQL registered servers in view toolbar</summary>
        public static readonly int SqlRegisteredServersInView = 550;

        #endregion

        #region Connection
        /// <summary>Command that connect OE in file menu</summary>
        public static readonly int ConnectOeInFileMenu = 526;

        /// <summary>Command that disconnect OE in file menu</summary>
        public static readonly int DisconnectOeInFileMenu = 527;
        #endregion

        #region Text editor /and object explorer/
        /// <summary>
        /// These IDs are shared with the text editor, so a handler for them may also see editor
        /// commands.
        /// </summary>
        public static readonly int Copy = 15;
        public static readonly int Cut = 16;
        public static readonly int Rename = 150;
        public static readonly int Refresh = 189;
        #endregion

        /// <summary>
        /// Object Explorer command IDs; changing a value sends the command to a different SSMS
        /// item.
        /// </summary>
        public static readonly int Search = 523;
        public static readonly int Filter = 524;
        public static readonly int Properties = 525;
        public static readonly int Disconnect = 516;
        public static readonly int MyDelete = 517;
        public static readonly int ConnectOeToRegSvr = 529;
        public static readonly int ConnectToSql = 530;
        public static readonly int ConnectToAs = 531;
        public static readonly int ConnectToSqlCe = 532;
        public static readonly int ConnectToReport = 533;
        public static readonly int ConnectToDts = 534;
    }
}
