/*
 * Holds integer command identifiers in a class that cannot be instantiated. The registered-servers
 * identifiers are compile-time constants. The other identifiers are static fields that the static
 * constructor fills once, before the class is first used.
 */
namespace SelsaRen.Debug.Ssms.SsmsLibrary
{
    public class SsmsCommandIDs
    {
        /// <summary>
        /// Constants are copied into calling code at compile time, so changing one means rebuilding
        /// every assembly that uses it.
        /// </summary>
        public const int DtsRegisteredServers = 549;
        public const int DtsRegisteredServersInView = 560;

        public const int OlapRegisteredServers = 546;
        public const int OlapRegisteredServersInView = 551;

        public const int ReportRegisteredServers = 548;
        public const int ReportRegisteredServersInView = 553;

        public const int SqlCeRegisteredServers = 547;
        public const int SqlCeRegisteredServersInView = 552;

        public const int SqlRegisteredServers = 545;
        public const int SqlRegisteredServersInView = 550;

        /// <summary>
        /// These fields are not readonly, so any code can reassign them. Until that happens they
        /// keep the values set in the static constructor.
        /// </summary>
        public static int ConnectOeInFileMenu;
        public static int ConnectOeToRegSvr;
        public static int ConnectQueryToRegSvr;
        public static int ConnectToAs;
        public static int ConnectToDts;
        public static int ConnectToReport;
        public static int ConnectToSql;
        public static int ConnectToSqlCe;
        public static int Copy;
        public static int Cut;
        public static int Disconnect;
        public static int DisconnectOeInFileMenu;
        public static int Filter;
        public static int MyDelete;
        public static int NewConnection;
        public static int Properties;
        public static int Refresh;
        public static int Rename;
        public static int Search;
        public static int ShowRegisteredServers;
        public static int Stop;
        public static int ShowExplorer;

        /// <summary>
        /// The private constructor blocks instances, so the class is used only through its static
        /// members.
        /// </summary>
        private SsmsCommandIDs() { }

        /// <summary>
        /// The values mix hex and decimal notation. ConnectToSql = 530 is 0x212 and ConnectToDts =
        /// 534 is 0x216, so they fall in the same run as 0x211 and 0x213 to 0x215.
        /// </summary>
        static SsmsCommandIDs()
        {
            ShowExplorer = 0x200;
            NewConnection = 0x201;            
            Stop = 0x202;
            Filter = 0x20c;
            Disconnect = 0x204;
            MyDelete = 0x205;
            Search = 0x20b;
            ConnectOeInFileMenu = 0x20E;
            DisconnectOeInFileMenu = 0x20f;
            ConnectQueryToRegSvr = 0x210;
            ConnectOeToRegSvr = 0x211;
            ConnectToSql = 530;
            ConnectToAs = 0x213;
            ConnectToSqlCe = 0x214;
            ConnectToReport = 0x215;
            ConnectToDts = 534;            
            ShowRegisteredServers = 768;
            Properties = 0x20d;
            Refresh = 0xbd;
            Rename = 150;
            Cut = 0x10;
            Copy = 15;
        }
    }
}
