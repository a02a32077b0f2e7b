using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;

namespace SelsaRen.Common.Formatting.Refactoring
{
    /// <summary>
    /// Handles the ScriptObjects in order to get the objects
    /// </summary>
    internal class ScriptObjectsHandler
    {
        // members /////////////////////////////////////////////////////////////

        private readonly GlobalScriptContext m_globalScriptContext = new RefactoringGlobalScriptContext();
        private readonly GoBlockCollector m_goBlockCollector = new GoBlockCollector();
        /// <summary>
        /// The initial context spans from zero to int.MaxValue in every coordinate, so statements
        /// before the first GO line still fall into a block.
        /// </summary>
        private ScriptContext m_scriptContext = new ScriptContext(new GoBlock(new Location(0, 0, 0), new Location(int.MaxValue, int.MaxValue, int.MaxValue)));

        // methods /////////////////////////////////////////////////////////////

        #region void AddGoLine (Location location)
        /// <summary>
        /// Stores data about GO Line
        /// </summary>
        /// <param name="location">Location of the Go Line</param>
        internal void AddGoLine(Location location)
        {
            // The GO line collector is locked, not the global context, so this path and the
            // readers that clone the collector stay consistent.
            lock (m_goBlockCollector)
            {
                // Value is read without a check, so the collector must always return a value here.
                // That value may be a null block, which ends tracking.
                GoBlock newProcessingBlock = m_goBlockCollector.AddGoLine(location).Value;
                EndProcessGoBlock(newProcessingBlock);
            }
        }
        #endregion
        #region void AddScriptAction (ScriptAction action)
        /// <summary>
        /// Stores any statement that changes MsSql objects
        /// </summary>
        /// <param name="action">Changes MsSql objects</param>
        internal void AddScriptAction(ScriptAction action)
        {
            // Every access to the global context goes through this same lock object, so actions,
            // regions and lookups never interleave.
            lock (m_globalScriptContext)
            {
                m_globalScriptContext.AddAction(action);
            }
        }
        #endregion
        #region void AddScriptRegion (Location beginLocation, Location endLocation)
        /// <summary>
        /// Stores IScriptRegion
        /// </summary>
        /// <param name="beginLocation">Begin of the region</param>
        /// <param name="endLocation">End of the region</param>
        internal void AddScriptRegion(Location beginLocation, Location endLocation)
        {
            lock (m_globalScriptContext)
            {
                m_globalScriptContext.AddRegion(beginLocation, endLocation);
            }
        }
        #endregion
        #region void AddUseStatement (Location location, string databaseName)
        /// <summary>
        /// Stores declarations of databases
        /// </summary>
        /// <param name="location">Location of database</param>
        /// <param name="databaseName">Database name</param>
        internal void AddUseStatement(Location location, string databaseName)
        {
            // A null context means no block is being processed, and the statement is then ignored.
            if (m_scriptContext != null)
            {
                m_scriptContext.Databases.Add(new Declaration(databaseName, location));
                // The global context is refreshed after every change, so readers see the block's
                // state without waiting for the next GO line.
                PostProcessGoBlock();
            }
        }
        #endregion
        #region ScriptObjectMetadataHelper GetMetadataHelper (Location location, ...)
        /// <summary>
        /// Returns <see cref="ScriptObjectMetadataHelper"/> providing the objects before the location
        /// </summary>
        /// <param name="location">Location in text from where to take objects</param>
        /// <param name="connectionDbDescription">Database to refer</param>
        /// <param name="metadataProvider">Provider of the metadata</param>
        /// <param name="liveDatabase">Database containing all live scripting objects</param>
        internal ScriptObjectMetadataHelper GetMetadataHelper(Location location, DbDescription connectionDbDescription, IMetadataProvider metadataProvider, MetadataHelper liveDatabase)
        {
            lock (m_globalScriptContext)
            {
                // Reverting and replaying history changes the shared collection, so the whole call
                // must stay under the lock.
                return m_globalScriptContext.GetMetadataHelper(location, connectionDbDescription, metadataProvider, liveDatabase);
            }
        }
        #endregion
        #region string GetUseDatabase (Location location)
        /// <summary>
        /// Gets Use database name for specific location
        /// </summary>
        /// <param name="location">Where to search</param>
        /// <returns>Use database name</returns>
        internal string GetUseDatabase(Location location)
        {
            ScriptContext localScriptContext;
            lock (m_globalScriptContext)
            {
                // A snapshot is taken under the lock so the search below can run without holding
                // it.
                localScriptContext = m_globalScriptContext.Clone();
            }

            var declaration = localScriptContext.Databases.FindItemBefore(location);
            if (declaration != null)
            {
                return declaration.Name;
            }
            // Returns an empty string, not null, when no USE statement comes before the location.
            return string.Empty;
        }
        #endregion
        #region List<Variable> GetVariables (Location location)
        /// <summary>
        /// Gets a Variables within a block
        /// </summary>
        /// <param name="location">Location of text from where to take the objects</param>
        /// <returns>A collection of objects</returns>
        internal List<Variable> GetVariables(Location location)
        {
            GoBlockCollector localGoBlockCollector;
            ScriptContext localScriptContext;

            lock (m_goBlockCollector)
            {
                // Each structure is cloned under its own lock. The two snapshots are taken one
                // after the other, so they may not be taken at the same moment.
                localGoBlockCollector = m_goBlockCollector.Clone();
            }

            lock (m_globalScriptContext)
            {
                localScriptContext = m_globalScriptContext.Clone();
            }

            GoBlock goBlock = localGoBlockCollector.GetGoBlock(location);
            // Only variables from the start of the enclosing block up to the location are
            // returned, because GO ends a variable's scope.
            return localScriptContext.Variables.FindAllInRange(goBlock.BeginLocation, location);
        }
        #endregion

        #region void ProcessDeclareStatement (BaseTerminalEnumerator terminalEnumerator)
        /// <summary>
        /// Retrieves the needed data after the declate statement
        /// </summary>
        /// <param name="terminalEnumerator">Sql command terminalEnumerator</param>
        internal void ProcessDeclareStatement(BaseTerminalEnumerator terminalEnumerator)
        {
            if (m_scriptContext != null)
            {
                // Locations are passed through unchanged because positions in this handler are
                // already absolute.
                GoBlockChangesTracker.ProcessDeclareStatement(terminalEnumerator, AddBaseLocation, m_scriptContext);
                PostProcessGoBlock();
            }
        }
        #endregion

        #region Location AddBaseLocation (Location location)
        /// <summary>
        /// Returns the same location as given
        /// </summary>
        /// <param name="location">Location to return</param>
        /// <returns>Given location</returns>
        private static Location AddBaseLocation(Location location)
        {
            return location;
        }
        #endregion
        #region void EndProcessGoBlock (GoBlock beginProcessingBlock)
        /// <summary>
        /// Ends process of block and stores data
        /// </summary>
        /// <param name="beginProcessingBlock">Block that started</param>
        private void EndProcessGoBlock(GoBlock beginProcessingBlock)
        {
            // The outgoing block is published before the context is replaced, so its declarations
            // are not lost.
            if (m_scriptContext != null)
            {
                PostProcessGoBlock();
            }
            // A null block stops tracking. Later USE and DECLARE statements are ignored until a
            // block starts again.
            m_scriptContext = beginProcessingBlock != null ? new ScriptContext(beginProcessingBlock) : null;
        }
        #endregion
        #region void PostProcessGoBlock ()
        /// <summary>
        /// Processes the last segment of block
        /// </summary>
        private void PostProcessGoBlock()
        {
            lock (m_globalScriptContext)
            {
                // You want to remove all the objects within a block
                // so the script object collection doesn't get cluttered.
                m_globalScriptContext.Cursors.RemoveFromRange(m_scriptContext.Block.BeginLocation, m_scriptContext.Block.EndLocation);
                // Entries inside the block's range are removed before the block is added again.
                // Without this, each call from USE or DECLARE would leave duplicate entries behind.
                m_globalScriptContext.Variables.RemoveFromRange(m_scriptContext.Block.BeginLocation, m_scriptContext.Block.EndLocation);
                m_globalScriptContext.Databases.RemoveFromRange(m_scriptContext.Block.BeginLocation, m_scriptContext.Block.EndLocation);
                // This method takes the global context lock itself, so callers need not hold it.
                m_globalScriptContext.AddNew(m_scriptContext);
            }
        }
        #endregion
    }
}
