/*
 * Writes a block of SQL server details to the logger between two dashed separator lines: the
 * loader's name, its connection string with password values masked, and its edition, product level
 * and version.
 */
using System;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.Generators;
using SelsaRen.Common.Documenter.ProgressBars;
using SelsaRen.Common.Documenter.RTF;
using SelsaRen.Common.Documenter.ServerLoaderGenerators.Generators;
using SelsaRen.Common.Logging;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.Documenter.ServerLoaderGenerators
{
    internal partial class SqlServerGenerator : Generator
    {
        /// <summary>
        /// Logs SQL server information
        /// </summary>
        private void ServerLoggerInfo()
        {
            Logger.Info("--------------------------------------------");
            Logger.Info("SQL server name - '{0}'", Loader.Name);
            // Quoted values are tried before the up-to-semicolon case, so "Server=x;Pwd='a;b';"
            // becomes "Server=x;password=REMOVED;" rather than leaving "b'" behind.
            Logger.Info("ConnectionString - '{0}'", System.Text.RegularExpressions.Regex.Replace(Loader.ConnectionString, "(password|pwd)\\s*=\\s*(\"[^\"]*\"|'[^']*'|[^;]*)", "password=REMOVED", System.Text.RegularExpressions.RegexOptions.IgnoreCase));
            // When Loader.Information is null, null is passed as the argument instead of throwing.
            Logger.Info("Edition - '{0}'", Loader.Information?.Edition);
            Logger.Info("ProductLevel - '{0}'", Loader.Information?.ProductLevel);
            Logger.Info("Version - '{0}'", Loader.Information?.Version);
            Logger.Info("--------------------------------------------");
        }
    }
}
