/*
 * Holds the databases chosen for one server's filter and keeps a dirty flag for them.
 * RefreshExisitingDatabasesList asks the server for its database names and builds a list of the
 * ones not yet chosen, each with a check box, plus a three-state "all checked" value. SaveState
 * snapshots the chosen set and each member's state; RollbackState restores the set and the members
 * from that snapshot, so SaveState must be called first.
 */
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.DotNet;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SelsaRen.Comply.Gui.Filter.DatabasesContainer
{
    public class DatabasesFilterViewModel : BaseViewModel<DatabasesFilterViewModel>
    {
        #region Fields
        bool m_isLoaded;
        bool? _isAllChecked=false;
        DatabaseObjectViewModel m_currentDatabase;
        #endregion
        #region Ctor

        public DatabasesFilterViewModel DatabasesModelCopy { get; private set; }
        public DatabasesFilterViewModel(InstanceId serverId)
        {
            ServerId = serverId;
            AvailableDatabasessToAdd = new BindingListEx<CheckableDatabase>();
            ExistingDatabases = new HashSetEx<string>(null, null, false);
            Databases = new HashSetEx<DatabaseObjectViewModel>(null, null, true);

            // Any change to the set marks the model dirty, and every current member gets an
            // IsDirty watcher so that edits inside a member also mark it dirty.
            Databases.HashSetChanged +=(s,e)=>
            {
                IsDirty = true;
                Databases.Foreach(d => d.Property(p => p.IsDirty).WhenChangedExecute((a, b) => { IsDirty = true; }, false));
            };
        }
        public InstanceId ServerId { get; private set; } 
        public HashSetEx<DatabaseObjectViewModel> Databases { get; private set; }
        public HashSetEx<string> ExistingDatabases { get; private set; }
        public BindingListEx<CheckableDatabase> AvailableDatabasessToAdd { get; private set; }
        public bool IsLoaded
        {
            get { return m_isLoaded; }
            set { this.SetProperty(p => p.IsLoaded, ref m_isLoaded, value); }
        }
        public bool? IsAllChecked
        {
            get { return _isAllChecked; }
            set { SetProperty(p => p.IsAllChecked, ref _isAllChecked, value); }
        }
        public DatabaseObjectViewModel CurrentDatabase
        {
            get { return m_currentDatabase; }
            set { this.SetProperty(p => p.CurrentDatabase, ref m_currentDatabase, value); }
        }

        public async void RefreshExisitingDatabasesList(Action<ReplyMessage<CommRequestDatabaseList>> failureCallback)
        {
            // IsLoaded stays false while the request runs; the request is sent on a background
            // task and the rest of the method continues after the await.
            IsLoaded = false;
            var reply = await Task.Factory.StartNew(() =>
            {
                return SendMessage(new CommRequestDatabaseList { Id = ServerId }, 30000);
            });
            if (reply.Success)
            {
                // The known names are replaced, not merged.
                ExistingDatabases.Clear();
                ExistingDatabases.AddRange(reply.Message.DatabaseNames);

                // Databases already chosen are left out. For example, with names {master, sales}
                // and sales chosen, only master is offered. System databases come first, then the
                // rest sorted by name.
                var all = ExistingDatabases.
                    Where(d => !Databases.Any(p => p.DatabaseName == d)).
                    Select(s => new CheckableDatabase(s, false)).
                    OrderByDescending(db1 => db1.IsSystem).
                    ThenBy(db1 => db1.Data).ToList();

                // Setting IsAllChecked to true or false checks or unchecks every item; null, the
                // mixed state, leaves the items unchanged.
                Property(p => p.IsAllChecked).WhenChangedExecute((a, b) =>
                    {
                        if (IsAllChecked != null)
                        {
                            if ((bool)IsAllChecked)
                            {
                                all.Foreach(i => i.IsChecked = true);
                            }
                            else
                            {
                                all.Foreach(i => i.IsChecked = false);
                            }
                        }
                    }, false);        
      
                foreach (var i in all)
                {
                    // Every item change recomputes the three-state value. With three items and one
                    // checked, IsAllChecked becomes null; with none checked it becomes false; with
                    // all checked it becomes true.
                    i.Property(p => p.IsChecked).WhenChangedExecute((a, b) =>
                    {
                        if (all.All(t => t.IsChecked == false))
                            IsAllChecked = false;
                        else if (all.All(t => t.IsChecked == true))
                            IsAllChecked = true;
                        else
                        {
                            this.IsAllChecked = null;
                        }
                    }, false);
                }
                AvailableDatabasessToAdd.AddRange(all, true);
                // An empty list leaves IsLoaded false, even though the request succeeded.
                IsLoaded = AvailableDatabasessToAdd.Count > 0;
            }
            else
                failureCallback(reply);
        }
        #endregion
        #region Saving Rollback state
        public void SaveState()
        {
            DatabasesModelCopy = new DatabasesFilterViewModel(ServerId);
            // The copy holds the same member instances, so each member saves its own state, which
            // lets RollbackState restore it later.
            DatabasesModelCopy.Databases = new HashSetEx<DatabaseObjectViewModel>(Databases, null, false);
            DatabasesModelCopy.Databases.Foreach(d => d.SaveState());
            IsDirty = false;
        }

        public void RollbackState()
        {
            // Members added since the snapshot are removed, then snapshot members that were
            // removed are added back; each change raises HashSetChanged, so the tabs follow.
            var del = (from d in Databases where !DatabasesModelCopy.Databases.Contains(d) select d).ToList();
            del.Foreach(d => Databases.Remove(d));
            var add = (from d in DatabasesModelCopy.Databases where !Databases.Contains(d) select d).ToList();
            add.Foreach(d => Databases.Add(d));
            
            Databases.Foreach(d => d.RollbackState());

            // Cleared last, because the removals and additions above set IsDirty to true through
            // the change handler.
            IsDirty = false;
        }
        #endregion
    }
}
