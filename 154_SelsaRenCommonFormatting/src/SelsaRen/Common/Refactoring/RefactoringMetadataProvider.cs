/*
 * Adapts two delegates to IMetadataProvider for refactoring. One delegate returns a scripting
 * object for a server and database pair, and the other returns variables in scope at a location.
 * Database descriptions and scripting objects are resolved by first reusing the current
 * description and then asking the scripter delegate. When that delegate gives nothing,
 * GetDbDescription falls back to a synthetic case-insensitive description. Linked servers are not
 * supported and object metadata loading does nothing.
 */
using SelsaRen.Common.Formatting;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Scripting;
using System;
using System.Collections.Generic;
using ObjectName = SelsaRen.Common.Formatting.Autocomplete.Types.ObjectName;

namespace SelsaRen.Common.Refactoring
{
    internal class RefactoringMetadataProvider : IMetadataProvider
    {
        private readonly SelsaRen.Common.Formatting.SyntaxHighlighting.GetScripterHandler m_getScripterHandler;
        private readonly GetVariablesHandler m_getVariablesHandler;

        internal RefactoringMetadataProvider(SelsaRen.Common.Formatting.SyntaxHighlighting.GetScripterHandler getScripterHandler, GetVariablesHandler getVariablesHandler)
        {
            m_getScripterHandler = getScripterHandler;
            m_getVariablesHandler = getVariablesHandler;
        }

        #region IMetadataProvider methods

        /// <summary>
        /// Returns the given description when no database is named or the name matches
        /// case-insensitively. Otherwise it looks the database up on the same server. If no
        /// scripter is available, it builds a description that copies the server details and is
        /// marked case-insensitive.
        /// </summary>
        public SelsaRen.Common.Scripting.DbDescription GetDbDescription(SelsaRen.Common.Scripting.DbDescription dbDescription, string database)
        {
            if (string.IsNullOrEmpty(database) || StringComparer.OrdinalIgnoreCase.Equals(dbDescription.Name, database))
            {
                return dbDescription;
            }

            if (m_getScripterHandler != null)
            {
                Scripting.Scripting scripting = m_getScripterHandler(dbDescription.ServerName, database);
                if (scripting != null)
                {
                    return scripting.Description;
                }
            }

            return new DbDescription()
            {
                ServerName = dbDescription.ServerName,
                ServerVersion = dbDescription.ServerVersion,
                IsCaseInsensitive = true,
                Name = database
            };
        }

        /// <summary>
        /// Returns null without a handler or description, or when the object names a different
        /// server. A database named on the object overrides the description's database.
        /// </summary>
        public Scripting.Scripting GetScripting(ObjectName objectName, SelsaRen.Common.Scripting.DbDescription dbDescription)
        {
            if (m_getScripterHandler == null || dbDescription == null)
            {
                return null;
            }

            string serverName = dbDescription.ServerName;
            string databaseName = dbDescription.Name;

            if (!string.IsNullOrEmpty(objectName.ServerName) &&
                !string.Equals(serverName, objectName.ServerName, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            if (!string.IsNullOrEmpty(objectName.DatabaseName) &&
                !string.Equals(databaseName, objectName.DatabaseName, StringComparison.OrdinalIgnoreCase))
            {
                databaseName = objectName.DatabaseName;
            }

            return m_getScripterHandler(serverName, databaseName);
        }

        /// <summary>
        /// A non-empty databaseName overrides the description's database. The server always comes
        /// from the description.
        /// </summary>
        public Scripting.Scripting GetScripting(SelsaRen.Common.Scripting.DbDescription dbDescription, string databaseName)
        {
            if (m_getScripterHandler == null || dbDescription == null)
            {
                return null;
            }

            string databaseToScript = dbDescription.Name;

            if (!string.IsNullOrEmpty(databaseName))
            {
                databaseToScript = databaseName;
            }

            return m_getScripterHandler(dbDescription.ServerName, databaseToScript);
        }

        public Scripting.Scripting GetLinkedServerScripting(string serverName, string databaseName, SelsaRen.Common.Scripting.DbDescription dvDescription)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Intentionally empty, so metadata is never loaded through this provider.
        /// </summary>
        public void LoadObjectMetadata(SqlObject sqlObject, Scripting.Scripting scripting)
        {
        }

        #endregion

        #region Public virtual methods

        /// <summary>
        /// Forwards directly to the variables delegate supplied at construction.
        /// </summary>
        public virtual List<Variable> GetVariables(SelsaRen.Common.Formatting.SyntaxHighlighting.Location location)
        {
            return m_getVariablesHandler(location);
        }

        #endregion

        #region Hadler for events

        internal delegate List<Variable> GetVariablesHandler(SelsaRen.Common.Formatting.SyntaxHighlighting.Location location);

        #endregion
    }
}
