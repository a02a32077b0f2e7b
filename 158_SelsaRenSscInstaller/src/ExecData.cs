using System.IO;
using System.Text.RegularExpressions;

namespace SelsaRen.Ssc.Installer
{
    /// <summary>
    ///     Execution data for script that is going to be executed
    /// </summary>
    public class ExecData
    {
        /// <summary>
        /// Create a new instance of <see cref="ExecData"/>
        /// </summary>
        /// <param name="username">Username of the SQL server instance to which the SSC user scripts are executed in.</param>
        /// <param name="password">Password of the SQL server instance to which the SSC user scripts are executed in.</param>
        /// <param name="remoteMachine">Machine name or IP address of the remote machine where PsExec should connect to in order to execute the installation scripts.</param>
        public ExecData(string username, string password, string remoteMachine)
        {
            Username = username;
            Password = password;
            RemoteMachine = remoteMachine;
        }

        /// <summary>
        ///     Domain of the user
        /// </summary>
        public string Domain
        {
            get
            {
                if (Username.IndexOf('\\') < 0)
                    return string.Empty;

                // Only the first backslash counts, e.g. "CORP\svc" gives "CORP".
                return Username.Substring(0, Username.IndexOf('\\'));
            }
        }

        /// <summary>
        ///     Password of the SQL server instance to which the SSC user scripts are executed in.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        ///     Machine name or IP address of the remote machine where PsExec should connect to in order to execute the installation scripts.
        /// </summary>
        public string RemoteMachine { get; set; }

        /// <summary>
        ///     SQL Server username
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        ///     Username without domain
        /// </summary>
        public string UsernameWithoutDomain
        {
            get
            {
                // Everything after the first backslash, e.g. "CORP\svc" gives "svc"; a name
                // without a backslash is returned unchanged.
                if (Username.IndexOf('\\') < 0)
                    return Username;

                return Username.Substring(Username.IndexOf('\\') + 1);
            }
        }

        /// <summary>
        ///     Returns the compiled PsExec arguments string that is used for executing the SSC uninstaller (for all minor versions <= 4.1) on the remote machine
        /// </summary>
        /// <param name="installerFilePath">Installer file path (installer is copied from <c>installerFilePath</c> to remote machine where it is started)</param>
        /// <param name="arguments">Arguments for remote installer utility that <c>installerFilePath</c> points to</param>
        /// <returns>Compiled arguments that can be passed to PsExec utility</returns>
        public string GetCompiledArguments(string installerFilePath, string arguments)
        {
            var credentials = string.Empty;

            // Without a username no -u/-p switches are emitted and the remote call uses the
            // current user's credentials.
            if (!string.IsNullOrWhiteSpace(Username))
                credentials = $" -u {QuoteArgument(Username)} -p {QuoteArgument(Password)}";

            // installerFilePath is quoted but not escaped, so it must not contain a double quote;
            // arguments are appended verbatim and must already be quoted by the caller.
            return $@"\\{RemoteMachine}{credentials} -to 30 -i -h -c -f -csrc ""{installerFilePath}"" ""{Path.GetFileName(installerFilePath)}"" {arguments}";
        }

        /// <summary>
        ///     Returns the arguments that are used for testing credentials
        /// </summary>
        public string GetCompiledArgumentsCredentialTest()
        {
            var credentials = string.Empty;

            if (!string.IsNullOrWhiteSpace(Username))
                credentials = $" -h -u {QuoteArgument(Username)} -p {QuoteArgument(Password)}";

            // A remote ipconfig is used only to prove the connection and credentials work.
            return $@"\\{RemoteMachine}{credentials} ipconfig";
        }

        /// <summary>
        /// Quotes a value following the Windows command-line rules, so passwords with spaces,
        /// quotes or backslashes survive parsing.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            if (value == null)
                return "\"\"";

            // Backslashes before a quote are doubled and the quote is escaped, e.g. a\"b becomes
            // a\\\"b.
            var escaped = Regex.Replace(value, @"(\\*)""", "$1$1\\\"");
            // Trailing backslashes are doubled so they do not escape the closing quote, e.g. dir\
            // becomes "dir\\".
            escaped = Regex.Replace(escaped, @"(\\+)$", "$1$1");

            return "\"" + escaped + "\"";
        }
    }
}
