/*
 * Compares the server-level settings of a master and a target. The base comparison creates the
 * result and tags it as SERVER, so these settings are reported against the server itself. On an
 * Equal outcome, the OLE DB provider settings collection may be compared into the shared result
 * list, and then the directory, login, mail, log and monitoring properties are checked into this
 * result.
 */
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.Shared;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.ServerComparer
{
    internal class SettingsComparer : BaseComparer<SelsaRen.Common.ServerLoader.Settings>
    {
        public override ComparedObject CompareObjects(SelsaRen.Common.ServerLoader.Settings  master, SelsaRen.Common.ServerLoader.Settings  target, ComparisonOptions options)
        {
            if (master == null && target == null)
                return null;

            ComparedObject res = base.CompareObjects(master, target, options);
            res.Type = ObjectType.SERVER;

            if (res.Result == ComparisonResult.Equal)
            {
                // OLE DB provider settings are compared before the scalar properties, and their
                // results go straight into options.Resultset as separate entries. Marking
                // OLEDBPROVIDERSETTINGS as ignored skips them without affecting the checks that
                // follow.
                if (options.IgnoreObjectType[ObjectType.OLEDBPROVIDERSETTINGS] == false)
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(SelsaRen.Common.ServerLoader.OleDbProviderSettingsCollection)).CompareObjects(master.OleDbProviderSettings, target.OleDbProviderSettings, options));
                CompareProps<SelsaRen.Common.ServerLoader.AuditLevel>("AuditLevel", res);
                CompareString("BackupDirectory", res, options);
                CompareString("DefaultFile", res, options);
                CompareString("DefaultLog", res, options);
                CompareProps<ServerLoginMode>("LoginMode", res);
                CompareString("MailProfile", res, options);
                CompareProps<int>("NumberOfLogFiles", res);
                CompareProps<PerfMonMode>("PerfMonMode", res);
                CompareString("Name", res, options);
                CompareProps<int>("TapeLoadWaitTime", res);
            }

            return res;
        }
    }
}
