/*
 * Fills in the Caption of each UpdateMetadata by matching its HotFixID against the titles in the
 * named server's Windows Update history, which is read through a remote Microsoft.Update.Session
 * COM object.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Server;
using System;
using System.Collections.Generic;
using WUApiLib;

namespace SelsaRen.Common.SharePointLoader.Code.Helper
{
    /// <summary>
    /// Updates helper
    /// </summary>
    public static class UpdatesHelper
    {
        /// <summary>
        /// Updates the metadata objects caption fields
        /// </summary>
        public static void InitializeUpdatesInfo(List<UpdateMetadata> updates, string serverName)
        {
            Type updateSessionType = Type.GetTypeFromProgID("Microsoft.Update.Session", serverName);
            UpdateSession waSession = (UpdateSession)Activator.CreateInstance(updateSessionType);
            var updateSearcher = waSession.CreateUpdateSearcher();
            int count = updateSearcher.GetTotalHistoryCount();
            var updateHistoryEntryCollection = updateSearcher.QueryHistory(0, count);
            for (int i = 0; i < count; i++)
            {
                string title = updateHistoryEntryCollection[i].Title;
                foreach (var item in updates)
                {
                    // The match is a case-sensitive substring test over every history entry, so
                    // when several titles contain the same HotFixID the last one read wins.
                    // HotFixID must not be null, or Contains throws.
                    if (title.Contains(item.HotFixID))
                    {
                        item.Caption = title;
                    }
                }
            }
        }
    }
}
