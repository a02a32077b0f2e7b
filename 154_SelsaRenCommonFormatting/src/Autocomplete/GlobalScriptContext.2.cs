/*
 * Keeps script actions and builds script objects from them for a context that spans the whole
 * script. Actions and regions go into a ScriptObjectActions store that follows text edits.
 * GetNewActions puts live database actions ahead of the stored actions up to a location.
 * GetNewActionIndex measures how much of that list matches the previous load, and ExecuteActions
 * replays the remainder into the shared ScriptObjectCollection. LastLoadedLocation and
 * LastLoadedActions describe the previous load for subclasses; Clear resets them together with
 * both stores.
 */
namespace SelsaRen.Common.Formatting.Autocomplete
{
    using System.Collections.Generic;
    using SelsaRen.Common.Formatting.Helpers;
    using SelsaRen.Common.Formatting.Metadata;
    using SelsaRen.Common.Formatting.Refactoring.Helpers;
    using SelsaRen.Common.Formatting.SyntaxHighlighting;
    using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;
    using SelsaRen.Common.Scripting;

    internal abstract class GlobalScriptContext : ScriptContext
    {
        private readonly ScriptObjectActions m_scriptObjectActions = new ScriptObjectActions();
        private readonly ScriptObjectCollection m_scriptObjectCollection = new ScriptObjectCollection();
        private readonly List<ScriptAction> m_lastLoadedActions = new List<ScriptAction>();
        
        internal GlobalScriptContext() : base(null)
        {
        }

        /// <summary>
        /// Location up to which objects were last loaded; null means nothing has been loaded since
        /// construction or Clear.
        /// </summary>
        protected Location LastLoadedLocation
        {
            get;
            set;
        }

        protected ScriptObjectCollection ScriptObjectCollection
        {
            get
            {
                return m_scriptObjectCollection;
            }
        }

        /// <summary>
        /// Actions replayed by the last load, in order; the next load compares its list against
        /// these.
        /// </summary>
        protected List<ScriptAction> LastLoadedActions
        {
            get
            {
                return m_lastLoadedActions;
            }
        }

        internal override void UpdateLocations(
            TextRange range,
            Location beginUpdate,
            Location endUpdate)
        {
            base.UpdateLocations(range, beginUpdate, endUpdate);

            // Stored actions are shifted to follow the text change.
            m_scriptObjectActions.ProcessTextChanges(range, beginUpdate, endUpdate);

            if (LastLoadedLocation != null)
            {
                // An edit that starts before the last loaded location pulls that location back to
                // the edit start, so the changed text is replayed; otherwise the location is
                // adjusted by the changed range.
                if (LastLoadedLocation.CompareTo(beginUpdate) > 0)
                {
                    LastLoadedLocation = beginUpdate.Clone();
                }
                else
                {
                    LastLoadedLocation.Change(range);
                }
            }
        }

        internal override void Clear()
        {
            base.Clear();

            m_scriptObjectActions.Clear();
            m_scriptObjectCollection.Clear();

            // With the location null, the next load skips the history reset and the comparison
            // list is empty.
            LastLoadedLocation = null;
            m_lastLoadedActions.Clear();
        }

        internal abstract ScriptObjectMetadataHelper GetMetadataHelper(
            Location location,
            DbDescription connectionDbDescription,
            IMetadataProvider metadataProvider,
            MetadataHelper liveDatabase);

        internal virtual void AddAction(ScriptAction action)
        {
            m_scriptObjectActions.AddAction(action);
        }

        internal virtual void AddRegion(Location beginLocation, Location endLocation)
        {
            m_scriptObjectActions.AddRegion(beginLocation, endLocation);
        }
        
        protected List<ScriptAction> GetNewActions(
            MetadataHelper liveDatabase,
            Location location)
        {
            List<ScriptAction> newActions = new List<ScriptAction>();

            // A null live database adds no actions; live database actions always come before the
            // stored script actions.
            if (liveDatabase != null)
            {
                newActions.AddRange(liveDatabase.ConvertToScriptActions());
            }
            
            newActions.AddRange(m_scriptObjectActions.GetActions(location));
            
            return newActions;
        }


        /// <summary>
        /// Walks the new actions in order and advances while they match the previous load at the
        /// same position, and stops at the first action that does not match. With old A,B and new
        /// A,X,B the result is 1.
        /// </summary>
        protected int GetNewActionIndex(List<ScriptAction> newActions)
        {
            // Empty lists give 0. Extra old actions do not matter: old A,B,C with new A,B gives 2.
            int lastLoaded = 0;

            foreach (ScriptAction newAction in newActions)
            {
                // The Count check stops the walk once the new list runs past the end of the old
                // one.
                if (m_lastLoadedActions.Count > lastLoaded
                    && m_lastLoadedActions[lastLoaded].CompareTo(newAction) == 0)
                {
                    lastLoaded++;
                }
                else
                {
                    break;
                }
            }

            return lastLoaded;
        }

        protected void ExecuteActions(
            IList<ScriptAction> newActions,
            int index,
            DbDescription connectionDbDescription,
            IMetadataProvider metadataProvider,
            ScriptObjectMetadataHelper metadataHelper,
            bool addObjectToHelper)
        {
            // Actions before index are taken as already applied to the collection.
            for (int i = index; i < newActions.Count; i++)
            {
                ScriptAction action = newActions[i];

                DbDescription dbDescription = GetActionDbDescription(
                    action,
                    connectionDbDescription,
                    metadataProvider);

                ScriptObject obj = m_scriptObjectCollection.GetObject(action, dbDescription);
                // When no object exists, only a CreateObjectAction makes one; any other action
                // with no matching object is skipped.
                if (obj == null)
                {
                    CreateObjectAction createAction = action as CreateObjectAction;
                    if (createAction != null)
                    {
                        // The object is filled from the database description and the create action
                        // before the action runs on it.
                        obj = new ScriptObject(metadataProvider, metadataHelper);

                        obj.DatabaseName = dbDescription.Name;
                        obj.DbDescription = dbDescription;
                        obj.Name = createAction.Name;
                        obj.SchemaName = createAction.Schema;
                        obj.SetSqlType(createAction.ObjectType);
                        obj.Location = createAction.Location;

                        obj.ExecuteAction(action);

                        m_scriptObjectCollection.Add(obj);

                        if (addObjectToHelper)
                        {
                            metadataHelper.AddObjects(new BaseScriptObject[] { obj });
                        }
                    }
                }
                else
                {
                    obj.ExecuteAction(action);
                }
            }
        }

        protected DbDescription GetActionDbDescription(
            ScriptAction scriptAction,
            DbDescription connectionDbDescription,
            IMetadataProvider metadataProvider)
        {
            string database = scriptAction.Database;
            
            if (string.IsNullOrEmpty(database))
            {
                // An empty database name falls back to the nearest database declaration before the
                // action's location, or to the connection's database name if there is none.
                Types.Declaration declaration = Databases.FindItemBefore(
                    scriptAction.Location);

                database = declaration != null ? declaration.Name : connectionDbDescription.Name;
            }

            DbDescription dbDescription = metadataProvider.GetDbDescription(
                connectionDbDescription,
                database);

            // When the provider has no description, a fallback is built with versions set to 110
            // and case-insensitive names.
            if (dbDescription == null)
            {
                dbDescription = new DbDescription();
                dbDescription.Name = database;
                dbDescription.ServerVersion = 110;
                dbDescription.Version = 110;
                dbDescription.IsCaseInsensitive = true;
            }

            return dbDescription;
        }
    }

}
