/*
 * Rebuilds the script objects visible at a text location by replaying script actions against the
 * shared ScriptObjectCollection. GetMetadataHelper gathers the actions for the location, finds the
 * first new one, reverts the collection's history to just before it, and replays the actions into
 * a fresh helper. It then fills that helper with the latest version of each script object.
 * LastLoadedActions holds the actions from the previous call, so each call's result depends on the
 * call before it.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;
using SelsaRen.Common.Formatting.Helpers;
using ScriptObject = SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects.ScriptObject;

namespace SelsaRen.Common.Formatting.Refactoring
{
    /// <summary>
    /// Context that returns the requested objects according to location
    /// </summary>
    internal class RefactoringGlobalScriptContext : GlobalScriptContext
    {
        /// <summary>
        /// Returns <see cref="ScriptObjectMetadataHelper"/> providing the objects before the location
        /// </summary>
        /// <param name="location">Location in text from where to take objects</param>
        /// <param name="connectionDbDescription">Database to refer</param>
        /// <param name="metadataProvider">Provider of the metadata</param>
        /// <param name="liveDatabase">Database containing all live scripting objects</param>
        internal override ScriptObjectMetadataHelper GetMetadataHelper(Location location, DbDescription connectionDbDescription, IMetadataProvider metadataProvider, MetadataHelper liveDatabase)
        {
            var result = new ScriptObjectMetadataHelper();

            // The actions are taken from the live database for this location. They replace
            // LastLoadedActions at the end of the call.
            var newActions = GetNewActions(liveDatabase, location);

            var firstNewActionIndex = GetNewActionIndex(newActions);
            // At index 0 or below there is no earlier action to keep, so the revert location is
            // null. Otherwise it is the location of the previously loaded action just before the
            // index; for example, index 3 reverts to LastLoadedActions[2].Location. This line must
            // run before LastLoadedActions is cleared below.
            var revertLocation = firstNewActionIndex > 0 ? LastLoadedActions[firstNewActionIndex - 1].Location : null;
            ScriptObjectCollection.RevertHistory(revertLocation);

            // The full action list is passed together with the start index, and the replay writes
            // its objects into result.
            ExecuteActions(newActions, firstNewActionIndex, connectionDbDescription, metadataProvider, result, false);

            SetMetadataHelperObjects(location, metadataProvider, result);

            // The new actions are stored so that the next call compares against this state.
            LastLoadedActions.Clear();
            LastLoadedActions.AddRange(newActions);
            return result;
        }

        private void SetMetadataHelperObjects(Location location, IMetadataProvider metadataProvider, ScriptObjectMetadataHelper scriptMetadataHelper)
        {
            List<BaseScriptObject> result = new List<BaseScriptObject>();
            // Entries that are not ScriptObject are skipped, as are objects whose
            // GetObjectLatestVersion gives null for this location. Only the remaining versions are
            // passed to SetObjects.
            foreach (BaseScriptObject baseObject in ScriptObjectCollection)
            {
                ScriptObject scriptObject = baseObject as ScriptObject;
                if (null == scriptObject)
                {
                    continue;
                }

                scriptObject = scriptObject.GetObjectLatestVersion(location, metadataProvider, scriptMetadataHelper);
                if (null == scriptObject)
                {
                    continue;
                }

                result.Add(scriptObject);
            }

            scriptMetadataHelper.SetObjects(result);
        }
    }
}
