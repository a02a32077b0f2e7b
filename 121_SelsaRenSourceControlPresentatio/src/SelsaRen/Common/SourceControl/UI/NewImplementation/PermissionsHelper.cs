// The linking wizard's split of a missing-permissions message into its database and server lines.
using System;
using System.Linq;

namespace SelsaRen.Common.SourceControl.UI.NewImplementation
{
    public static class PermissionsHelper
    {
        /// <summary>
        /// The message's lines that name the server (server roles and permissions) go to server, the others to database.
        /// </summary>
        public static void GetServerAndDbMissingPermissionsFormatted(string permissions, out string database, out string server)
        {
            var lines = (permissions ?? string.Empty).Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            server = string.Join(Environment.NewLine, lines.Where(IsServerLine));
            database = string.Join(Environment.NewLine, lines.Where(l => !IsServerLine(l)));
        }

        private static bool IsServerLine(string line)
        {
            return line.IndexOf("server", StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
