/*
 * Integer command identifiers, written in a mix of hex and decimal, named after Object Explorer
 * connection, edit and registered-server actions. They are static readonly fields rather than
 * const, so their values are read at run time and they cannot be used as switch case labels.
 */
namespace SelsaRen.UnitTest.Ssms.SsmsLibrary
{
    internal static class SsmsCommandIDs
    {
        public static readonly int ConnectOeInFileMenu = 0x20E;
        public static readonly int ConnectOeToRegSvr = 0x211;
        public static readonly int ConnectQueryToRegSvr = 0x210;
        public static readonly int ConnectToAs = 0x213;
        public static readonly int ConnectToDts = 0x216;
        public static readonly int ConnectToReport = 0x215;
        public static readonly int ConnectToSql = 530;
        public static readonly int ConnectToSqlCe = 0x214;
        public static readonly int Copy = 15;
        public static readonly int Cut = 0x10;
        public static readonly int Disconnect = 0x204;
        public static readonly int DisconnectOeInFileMenu = 0x20F;
        public static readonly int Filter = 0x20C;
        public static readonly int MyDelete = 0x205;
        public static readonly int NewConnection = 0x201;
        public static readonly int Properties = 0x20D;
        public static readonly int Refresh = 0xBD;
        public static readonly int Rename = 150;
        public static readonly int Search = 0x20B;
        public static readonly int ShowRegisteredServers = 0x300;
        public static readonly int Stop = 0x202;
        public static readonly int ShowExplorer = 512;

        /// <summary>
        /// Registered-server commands per server kind; each has a matching "InView" identifier.
        /// </summary>
        public static readonly int DtsRegisteredServers = 0x225;
        public static readonly int DtsRegisteredServersInView = 0x230;
        public static readonly int OlapRegisteredServers = 0x222;
        public static readonly int OlapRegisteredServersInView = 0x227;
        public static readonly int ReportRegisteredServers = 0x224;
        public static readonly int ReportRegisteredServersInView = 0x229;
        public static readonly int SqlCeRegisteredServers = 0x223;
        public static readonly int SqlCeRegisteredServersInView = 0x228;
        public static readonly int SqlRegisteredServers = 0x221;
        public static readonly int SqlRegisteredServersInView = 0x226;
    }
}
