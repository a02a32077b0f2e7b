/*
 * Wraps one SQL Server connection so that list controls show it as the server name followed by its
 * display name in parentheses.
 */
using SelsaRen.Common.MsSQL.Db;

namespace SelsaRen.SourceControl.Presentation.Options.ViewModels
{
    public class ConnectedServersViewModel
    {
        public ConnectedServersViewModel(MsSQLConnectionInfo session)
        {
            Session = session;
        }

        public MsSQLConnectionInfo Session { get; set; }

        /// <summary>
        /// A null display name still gives the parentheses, so server "srv1" with no display name
        /// shows as "srv1 ()".
        /// </summary>
        public string DisplayName => $"{Session.ServerName} ({Session.DisplayName ?? string.Empty})";

        public override string ToString() => DisplayName;
    }
}
