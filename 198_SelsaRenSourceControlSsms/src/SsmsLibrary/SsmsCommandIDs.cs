/*
 * Holds a fixed table of named integer command identifiers in one static class, so callers can
 * compare against names instead of raw numbers; nothing here changes or computes them.
 */
namespace SelsaRen.SourceControl.Ssms.SsmsLibrary
{
	/// <summary>
	/// The fields are static readonly rather than const, so they are set when the type initializes
	/// and cannot be used as case labels in a switch; compare them with equality checks instead.
	/// </summary>
	static class SsmsCommandIDs
	{
		/// <summary>
		/// No two fields share a value, so any identifier matches at most one name.
		/// </summary>
		public static readonly int ConnectOeInFileMenu = 526;
		public static readonly int ConnectOeToRegSvr = 529;
		public static readonly int ConnectQueryToRegSvr = 528;
		public static readonly int ConnectToAs = 531;
		public static readonly int ConnectToDts = 534;
		public static readonly int ConnectToReport = 533;
		public static readonly int ConnectToSql = 530;
		public static readonly int ConnectToSqlCe = 532;
		public static readonly int Copy = 15;
		public static readonly int Cut = 16;
		public static readonly int Disconnect = 516;
		public static readonly int DisconnectOeInFileMenu = 527;
		public static readonly int Filter = 524;
		public static readonly int MyDelete = 517;
		public static readonly int NewConnection = 513;
		public static readonly int Properties = 525;
		public static readonly int Refresh = 189;
		public static readonly int Rename = 150;
		public static readonly int Search = 523;
		public static readonly int ShowRegisteredServers = 768;
		public static readonly int Stop = 514;
		public static readonly int ShowExplorer = 512;
		/// <summary>
		/// Each RegisteredServers field has an InView counterpart with its own distinct value.
		/// </summary>
		public static readonly int DtsRegisteredServers = 549;
		public static readonly int DtsRegisteredServersInView = 560;
		public static readonly int OlapRegisteredServers = 546;
		public static readonly int OlapRegisteredServersInView = 551;
		public static readonly int ReportRegisteredServers = 548;
		public static readonly int ReportRegisteredServersInView = 553;
		public static readonly int SqlCeRegisteredServers = 547;
		public static readonly int SqlCeRegisteredServersInView = 552;
		public static readonly int SqlRegisteredServers = 545;
		public static readonly int SqlRegisteredServersInView = 550;
	}
}
