/*
 * Builds and caches per-database script objects from actions recorded in the script text, so
 * autocomplete can see objects the script creates. Actions come from an action store filled
 * through AddAction and AddRegion, optionally preceded by actions from a live database, and
 * ExecuteActions replays them into ScriptObjectCollection. LastLoadedActions and
 * LastLoadedLocation let a derived class skip a leading run that matches the previous load. Text
 * edits move stored locations through UpdateLocations, and Clear resets all of this state so the
 * next load starts from nothing.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete
{
    internal abstract class GlobalScriptContext : ScriptContext
    {
        private readonly ScriptObjectActions m_scriptObjectActions = new ScriptObjectActions();

        internal GlobalScriptContext()
            : base(null)
        {
        }

        protected List<ScriptAction> LastLoadedActions { get; } = new List<ScriptAction>();

        protected Location LastLoadedLocation { get; set; }

        protected ScriptObjectCollection ScriptObjectCollection { get; } = new ScriptObjectCollection();

        /// <summary>
        /// Replays actions from index onward. Earlier entries are taken as already applied. Each
        /// action goes to the object found for it in its resolved database. If no object is found,
        /// only a CreateObjectAction makes a new one, which is added to the collection and, when
        /// addObjectToHelper is set, to metadataHelper. Any other action without a matching object
        /// is dropped.
        /// </summary>
        protected void ExecuteActions(IList<ScriptAction> newActions, int index, DbDescription connectionDbDescription,
            Helpers.IMetadataProvider metadataProvider, ScriptObjectMetadataHelper metadataHelper,
            bool addObjectToHelper)
        {
            for (var i = index; i < newActions.Count; i++)
            {
                var action = newActions[i];
                var dbDescription = GetActionDbDescription(action, connectionDbDescription, metadataProvider);
                var scriptObject = ScriptObjectCollection.GetObject(action, dbDescription);
                if (scriptObject == null)
                {
                    var createAction = action as CreateObjectAction;

                    if (createAction != null)
                    {
                        scriptObject = new ScriptObject(metadataProvider, metadataHelper);
                        scriptObject.DatabaseName = dbDescription.Name;
                        scriptObject.DbDescription = dbDescription;
                        scriptObject.Name = createAction.Name;
                        scriptObject.SchemaName = createAction.Schema;
                        scriptObject.SetSqlType(createAction.ObjectType);
                        scriptObject.Location = createAction.Location;
                        // The create action is also applied to the new object, so it goes through
                        // the same path as later actions on it.
                        scriptObject.ExecuteAction(action);

                        ScriptObjectCollection.Add(scriptObject);
                        if (addObjectToHelper)
                        {
                            metadataHelper.AddObjects(scriptObject);
                        }
                    }
                }
                else
                {
                    scriptObject.ExecuteAction(action);
                }
            }
        }

        /// <summary>
        /// Picks the database name in this order: the action's own Database, then the nearest
        /// database item before the action's location, then the connection's database.
        /// </summary>
        protected DbDescription GetActionDbDescription(ScriptAction scriptAction, DbDescription connectionDbDescription,
            Helpers.IMetadataProvider metadataProvider)
        {
            var databaseName = scriptAction.Database;
            if (string.IsNullOrEmpty(databaseName))
            {
                var database = Databases.FindItemBefore(scriptAction.Location);
                databaseName = database != null ? database.Name : connectionDbDescription.Name;
            }

            var dbDescription = metadataProvider.GetDbDescription(connectionDbDescription, databaseName);
            // When the provider has no description for the name, a fallback is built with fixed
            // version values and case-insensitive matching, so callers always get a non-null
            // result.
            if (dbDescription == null)
            {
                dbDescription = new DbDescription();
                dbDescription.Name = databaseName;
                dbDescription.ServerVersion = 110;
                dbDescription.Version = 110;
                dbDescription.IsCaseInsensitive = true;
            }

            return dbDescription;
        }

        /// <summary>
        /// Counts how many new actions match the cached list, comparing new action n against cached
        /// entry i with CompareTo. Counting stops at the first mismatch, so only the leading run of
        /// matching actions is counted.
        /// </summary>
        protected int GetNewActionIndex(List<ScriptAction> newActions)
        {
            var i = 0;
            foreach (var action in newActions)
            {
                // Once i reaches the cached count, the loop keeps running but counts nothing more.
                // For example, cached [A] and new [A,B,C] gives 1, while cached [A,B,C] and new
                // [A,B,X] gives 2.
                if (LastLoadedActions.Count > i)
                {
                    if (LastLoadedActions[i].CompareTo(action) == 0)
                    {
                        i++;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            return i;
        }

        /// <summary>
        /// Live database actions come first, then the stored script actions for location. This
        /// order matters because actions are compared by position against LastLoadedActions and
        /// replayed in sequence.
        /// </summary>
        protected List<ScriptAction> GetNewActions(MetadataHelper liveDatabase, Location location)
        {
            var newActions = new List<ScriptAction>();
            if (liveDatabase != null)
            {
                newActions.AddRange(liveDatabase.ConvertToScriptActions());
            }

            newActions.AddRange(m_scriptObjectActions.GetActions(location));
            return newActions;
        }

        internal virtual void AddAction(ScriptAction action)
        {
            m_scriptObjectActions.AddAction(action);
        }

        internal virtual void AddRegion(Location beginLocation, Location endLocation)
        {
            m_scriptObjectActions.AddRegion(beginLocation, endLocation);
        }

        /// <summary>
        /// With the cache and LastLoadedLocation emptied, the next comparison matches nothing, so
        /// every action is replayed.
        /// </summary>
        internal override void Clear()
        {
            base.Clear();
            m_scriptObjectActions.Clear();
            ScriptObjectCollection.Clear();
            LastLoadedLocation = null;
            LastLoadedActions.Clear();
        }

        internal override void UpdateLocations(TextRange range, Location beginUpdate, Location endUpdate)
        {
            base.UpdateLocations(range, beginUpdate, endUpdate);
            // Stored action locations are shifted before LastLoadedLocation is adjusted below.
            m_scriptObjectActions.ProcessTextChanges(range, beginUpdate, endUpdate);
            if (LastLoadedLocation != null)
            {
                //if we updated before LastLoadedLocation
                //we need to move LastLoadedLocation back so we will load all changes
                if (LastLoadedLocation.CompareTo(beginUpdate) > 0)
                {
                    // A clone is stored so that later changes to the caller's beginUpdate cannot
                    // move this marker.
                    LastLoadedLocation = beginUpdate.Clone();
                }
                else
                {
                    // The edit lies at or after the loaded point, so the marker is only shifted by
                    // the changed range.
                    LastLoadedLocation.Change(range);
                }
            }
        }
        /// <summary>
        /// Derived contexts decide how actions up to location are loaded into a helper for the
        /// given connection and provider.
        /// </summary>
        internal abstract ScriptObjectMetadataHelper GetMetadataHelper(Location location, DbDescription connectionDbDescription, Helpers.IMetadataProvider metadataProvider, MetadataHelper liveDatabase);
    }
}
