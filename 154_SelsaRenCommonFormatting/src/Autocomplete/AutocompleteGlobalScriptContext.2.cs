/*
 * Rebuilds script-object metadata for autocomplete at a cursor location, reusing work from the
 * previous load where it can. GetMetadataHelper rolls the shared object collection back to the
 * last loaded location, gathers the actions up to the new location, and keeps the leading run that
 * matches the previous load. It then reverts history to the last kept action and replays only the
 * rest. AddNew, AddAction and AddRegion pull LastLoadedLocation back when a change lands at or
 * before it, so the next load replays from that point.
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

    internal class AutocompleteGlobalScriptContext : GlobalScriptContext
    {
        private readonly ScriptObjectMetadataHelper m_scriptMetadataHelper =
            new ScriptObjectMetadataHelper();

        internal override void Clear()
        {
            base.Clear();

            m_scriptMetadataHelper.Free();
        }

        internal override ScriptObjectMetadataHelper GetMetadataHelper(
            Location location,
            DbDescription connectionDbDescription,
            IMetadataProvider metadataProvider,
            MetadataHelper liveDatabase)
        {
            // Only after an earlier load: history is reset to that load's location and the helper
            // is refilled from the collection.
            if (LastLoadedLocation != null)
            {
                ScriptObjectCollection.ResetHistory(LastLoadedLocation);
                m_scriptMetadataHelper.SetObjects(ScriptObjectCollection);
            }

            List<ScriptAction> newActions = GetNewActions(liveDatabase, location);
            // Number of leading actions that equal the previous load's actions, position by
            // position.
            int actionIndex = GetNewActionIndex(newActions);

            // An index of 0 passes null; otherwise the revert stops at the last unchanged action.
            // With old A,B and new A,X,B the index is 1, history reverts to A's location, and X,B
            // are replayed.
            ScriptObjectCollection.RevertHistory(
                actionIndex > 0 ? LastLoadedActions[actionIndex - 1].Location : null);

            ExecuteActions(
                newActions,
                actionIndex,
                connectionDbDescription,
                metadataProvider,
                m_scriptMetadataHelper,
                true);

            // The full new list is stored so the next call can compare against it.
            LastLoadedActions.Clear();
            LastLoadedActions.AddRange(newActions);

            LastLoadedLocation = location.Clone();

            return m_scriptMetadataHelper;
        }

        internal override void AddNew(ScriptContext context)
        {
            if (LastLoadedLocation != null)
            {
                foreach (Types.Declaration declaration in context.Databases)
                {
                    CheckNeedRebuild(declaration.Location);
                }
            }

            base.AddNew(context);
        }

        internal override void AddAction(ScriptAction action)
        {
            CheckNeedRebuild(action.Location);
            base.AddAction(action);
        }

        internal override void AddRegion(Location beginLocation, Location endLocation)
        {
            CheckNeedRebuild(beginLocation);
            base.AddRegion(beginLocation, endLocation);
        }

        private void CheckNeedRebuild(Location location)
        {
            // Only a location at or before the last load moves it back; a later location leaves it
            // as is, and nothing happens before the first load.
            if (LastLoadedLocation != null
                && location.CompareTo(LastLoadedLocation) <= 0)
            {
                LastLoadedLocation = location.Clone();
            }
        }
    }
}
