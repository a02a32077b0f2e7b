using System.Collections.Generic;

using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete
{
    /// <summary>
    /// Contains extended version of global script context
    /// </summary>
    internal class AutocompleteGlobalScriptContext : GlobalScriptContext
    {
        /// <summary>
        /// One helper lives for the whole context and is rebuilt incrementally between calls. Clear
        /// releases its objects.
        /// </summary>
        private readonly ScriptObjectMetadataHelper m_scriptMetadataHelper = new ScriptObjectMetadataHelper();

        /// <summary>
        /// add a new action
        /// </summary>
        /// <param name="action">object to check</param>
        internal override void AddAction(ScriptAction action)
        {
            // Must run before base.AddAction. An action at or before the last parsed location
            // moves that location back, so the next GetMetadataHelper re-parses from this action.
            CheckNeedRebuild(action.Location); //remove history if new action is inserted between current parsing offset and history(because actions should be re-parsed from new inserted action).

            base.AddAction(action);
        }

        /// <summary> add a new context
        /// </summary>
        /// <param name="context">ScriptContext to set</param>
        internal override void AddNew(ScriptContext context)
        {
            // If nothing has been parsed yet there is no history to invalidate, so the database
            // declarations are not checked.
            if (LastLoadedLocation != null)
            {
                foreach (Declaration declaration in context.Databases)
                {
                    CheckNeedRebuild(declaration.Location); //remove history if new action is inserted between current parsing offset and history (because actions should be re-parsed from new inserted action).
                }
            }

            base.AddNew(context);
        }

        /// <summary>
        /// Adds a new region
        /// </summary>
        /// <param name="beginLocation">begin location</param>
        /// <param name="endLocation">end location</param>
        internal override void AddRegion(Location beginLocation, Location endLocation)
        {
            CheckNeedRebuild(beginLocation); //remove history if new action is inserted between current parsing offset and history(because actions should be re-parsed from new inserted action).

            base.AddRegion(beginLocation, endLocation);
        }

        /// <summary>
        ///  clear History
        /// </summary>
        internal override void Clear()
        {
            base.Clear();
            m_scriptMetadataHelper.Free();
        }

        /// <summary>
        /// Gets the script object metadata helper based on the provided data
        /// </summary>
        /// <param name="location">Script location to search</param>
        /// <param name="connectionDbDescription">Connection description</param>
        /// <param name="metadataProvider">Metadata provider</param>
        /// <param name="liveDatabase">Metadata object of the database (used for compare mode)</param>
        /// <returns>Instance of <see cref="ScriptObjectMetadataHelper"/></returns>
        internal override ScriptObjectMetadataHelper GetMetadataHelper(Location location,
            DbDescription connectionDbDescription, IMetadataProvider metadataProvider, MetadataHelper liveDatabase)
        {

            // Restores the object collection to the state saved at the last parsed location and
            // hands it to the helper, so only later actions need re-parsing.
            if (LastLoadedLocation != null)
            {
                //load history  
                ScriptObjectCollection.ResetHistory(LastLoadedLocation);
                m_scriptMetadataHelper.SetObjects(ScriptObjectCollection); //set metadata helper
            }

            //highlight objects and full script parse
            List<ScriptAction> newActions = GetNewActions(liveDatabase, location);
            // The index marks where the new action list starts to differ from the previously
            // loaded one. Actions before it are reused as they are.
            int index = GetNewActionIndex(newActions);

            // With index 0 nothing is reusable, so passing null reverts the whole history.
            // Otherwise the collection is reverted to just after the last unchanged action.
            ScriptObjectCollection.RevertHistory(index > 0 ? LastLoadedActions[index - 1].Location : null);
            // Runs the actions from index onward into the shared helper, so the helper must
            // already hold the restored objects from the step above.
            ExecuteActions(newActions, index, connectionDbDescription, metadataProvider, m_scriptMetadataHelper, true); //re-parse script objects


            // The list is replaced only after parsing, so GetNewActionIndex on the next call
            // compares against the actions actually executed.
            LastLoadedActions.Clear();
            LastLoadedActions.AddRange(newActions);

            // A clone is stored so later changes to the caller's location do not shift the saved
            // parse point.
            LastLoadedLocation = location.Clone();

            return m_scriptMetadataHelper;
        }

        /// <summary>
        /// Only moves the saved location backwards. Edits after it leave it unchanged, because
        /// those actions are parsed anyway on the next call.
        /// </summary>
        private void CheckNeedRebuild(Location location)
        {
            //remove history if new action is inserted between current parsing offset and history (because actions should be re-parsed from new inserted action).
            if (LastLoadedLocation != null && location.CompareTo(LastLoadedLocation) <= 0)
            {
                LastLoadedLocation = location.Clone();
            }
        }
    }
}
