/*
 * Polls for changes to objects of the active linked database and refreshes their status and icons.
 * Start stores the callback in shared static state and then runs the loop on the calling thread,
 * so it does not return while the tick interval option is non-zero. Each tick asks ModifyManager
 * for the difference since the previous tick. Only edits trigger the callback, while any
 * difference reloads object status and updates icons.
 */
using System;
using System.Threading;
using SelsaRen.Common.SC.Enums;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Domain.Util;

namespace SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Service
{
    public static class FrameworkObjectsService
    {
        private static Action<LinkDatabaseInfo> s_UpdateCallBack;

        public static void LoadAllObjects()
        {
        }

        /// <summary>
        /// The callback is assigned before the loop starts because Service reads it on every tick
        /// that finds edits.
        /// </summary>
        public static void Start(Action<LinkDatabaseInfo> updateCallback)
        {
            s_UpdateCallBack = updateCallback;
            Service();
        }

        private static void Service()
        {
            while (NewApplicationOptions.Instance.General.ListenerTickIntervalInSec != 0)
            {
                try
                {
                    var info = CurrentSessionHelper.Instance.ActiveConnectionInfo;
                    var activeLinkDb = info.GetLinkInfo();
                    // Server connections and unlinked databases are skipped. Continue still runs
                    // the finally block, so the sleep happens and the loop does not spin.
                    if (info.IsServerConnection() || !DatabaseHandler.IsDatabaseLinked(info) || activeLinkDb == null)
                        continue;
                    var sqlObjectInfoCollection = activeLinkDb.DatabaseInfo.SqlObjectInfoCollection;
                    var modifiedData = ModifyManager.Instance.GetModifiedObjects(info, sqlObjectInfoCollection);
                    if (modifiedData.HasModified())
                    {
                        if (modifiedData.HasEdited())
                            s_UpdateCallBack(activeLinkDb);
                        sqlObjectInfoCollection.ReloadObjectStatus(info);
                        sqlObjectInfoCollection.UpdateIcons();
                    }
                }
                catch (Exception exp)
                {
                    // Exceptions are logged, and polling carries on at the next tick.
                    AddinLogger.Instance.Exception(exp);
                }
                finally
                {
                    // The interval is in seconds, so 2.5 becomes 2500 ms. It is re-read on each
                    // tick, so a changed option applies without a restart.
                    Thread.Sleep(Convert.ToInt32(NewApplicationOptions.Instance.General.ListenerTickIntervalInSec * 1000));
                }
            }
        }

        private static void SyncObjectsOrLogTable(DatabaseModel model)
        {

        }
    }
}
