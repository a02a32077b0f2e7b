/*
 * Keeps one connection setting per source-control and repository type and carries an object
 * collection in an event. AddOrUpdate re-initialises an existing entry in place or stores a new
 * copy initialised from the given info. ItemEventArgs just exposes the collection it was built
 * with.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SourceControl.UI.Core;

namespace SelsaRen.Common.SourceControl.UI.Core
{
    internal class ConnectionInfoCollection : Dictionary<string, SelsaRen.Common.SC.ScConnectionInfo>
    {
        internal void AddOrUpdate(SelsaRen.Common.SC.ScConnectionInfo scConnectionInfo, bool isAzure, bool isAmazon)
        {
            // The key joins the source control type and the repository type, so each pair holds
            // one entry.
            string key = scConnectionInfo.SourceControlType + scConnectionInfo.RepositoryType;

            if (string.IsNullOrEmpty(key))
                return;

            // An existing entry is re-initialised in place, so references already handed out see
            // the new values.
            if (ContainsKey(key))
                this[key].Init(scConnectionInfo, isAzure, isAmazon);
            else
            {
                // A new instance is filled through Init, so the caller's object is not stored
                // itself.
                SelsaRen.Common.SC.ScConnectionInfo item = new SelsaRen.Common.SC.ScConnectionInfo();
                item.Init(scConnectionInfo, isAzure, isAmazon);
                Add(key, item);
            }
        }
    }

    public class ItemEventArgs : EventArgs
    {
        private readonly SelsaRen.Common.SC.GenericObjectsCollection m_itemsCollection;

        public ItemEventArgs(SelsaRen.Common.SC.GenericObjectsCollection objectsList)
        {
            m_itemsCollection = objectsList;
        }

        public SelsaRen.Common.SC.GenericObjectsCollection Objects
        {
            get { return m_itemsCollection; }
        }
    }
}
