/*
 * Supplies the tSQLt script bundled with the application. Init and Verify always succeed, and
 * LoadFrameworkSql fills FrameworkSql from the helper's default script. There is no panel, and the
 * allow-install flag is ignored.
 */
using SelsaRen.UnitTest.Data.Helpers;
using SelsaRen.UnitTest.Data.Result;
using SelsaRen.UnitTest.Interfaces.Providers;
using SelsaRen.UnitTest.UI.Mtms;
using System;

namespace SelsaRen.UnitTest.UI.Utils.FrameworkProviders
{
    public class EmbedFrameworkProvider : IFrameworkProvider
    {
        public string Description => $"Built-in tSQLt version: {Installer.DEFAULT_VERSION}";

        public string FrameworkSql { get; private set; }

        public Action<bool> InternalBusyListener { get; set; }

        public ExecResult Init()
        {
            return ExecResult.TRUE;
        }

        public ExecResult Verify()
        {
            return ExecResult.TRUE;
        }

        public ExecResult LoadFrameworkSql()
        {
            // FrameworkSql is only set here, so it stays null until this method has run.
            FrameworkSql = FrameworkHelper.GetDefaulttSQLtScript();
            return ExecResult.TRUE;
        }

        public void SetAllowInstall(bool allowInstall)
        {
        }
    }
}
