/*
 * Supplies a framework's description and SQL; Init, Verify and LoadFrameworkSql each report an
 * ExecResult, and SetAllowInstall sets whether installing is allowed.
 */
using SelsaRen.UnitTest.Data.Result;
using System;

namespace SelsaRen.UnitTest.Interfaces.Providers
{
    public interface IFrameworkProvider
    {
        string Description { get; }
        string FrameworkSql { get; }
        Action<bool> InternalBusyListener { get; set; }
        ExecResult Init();
        ExecResult Verify();
        ExecResult LoadFrameworkSql();
        void SetAllowInstall(bool allowInstall);
    }
}
