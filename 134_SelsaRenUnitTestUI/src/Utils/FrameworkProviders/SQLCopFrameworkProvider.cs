/*
 * Wraps another provider and appends the default SQLCop script to that provider's framework
 * script, so both are installed in one pass. Init and Verify always succeed and do not call the
 * wrapped provider. Description is never assigned, so it stays null.
 */
using System;
using SelsaRen.UnitTest.Data.Helpers;
using SelsaRen.UnitTest.Data.Result;
using SelsaRen.UnitTest.Interfaces.Providers;

namespace SelsaRen.UnitTest.UI.Utils.FrameworkProviders
{
    public class SQLCopFrameworkProvider : IFrameworkProvider
    {
        private readonly IFrameworkProvider m_frameworkProvider;

        public SQLCopFrameworkProvider(IFrameworkProvider provider)
        {
            m_frameworkProvider = provider;
        }

        public string Description { get; }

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
            // The wrapped provider's FrameworkSql is read as it stands, so its LoadFrameworkSql
            // must already have run. If that value is null, the result is just the SQLCop script,
            // because C# string concatenation treats null as empty.
            FrameworkSql = m_frameworkProvider.FrameworkSql;
            FrameworkSql += FrameworkHelper.GetDefaultSQLCopScript();

            return ExecResult.TRUE;
        }

        public void SetAllowInstall(bool allowInstall)
        {
        }
    }
}
