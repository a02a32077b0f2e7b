using SelsaRen.Common.Extensibility;
using SelsaRen.Common.Extensibility.Enums;
using SelsaRen.Common.UI.Helpers;
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Presentation;
using System;
using System.Windows.Forms;

namespace SelsaRen.SourceControl.Addin
{
    public static class Extensions
    {
        /// <summary>
        /// Determines if sql node of type <see cref="SQLNode"/> is database node.
        /// </summary>
        /// <param name="sqlNode">SQL Node object of type <see cref="SQLNode"/> to be verified.</param>
        /// <returns><c>true</c> if database, <c>false</c> otherwise.</returns>
        public static bool IsDatabaseNode(this SQLNode sqlNode)
        {
            // A null node is neither a database nor a folder.
            if (sqlNode == null) return false;
            return sqlNode.NodeType == ServerObjectType.Database.ToString();
        }

        /// <summary>
        /// Determines if sql node of type <see cref="SQLNode"/> is folder node.
        /// </summary>
        /// <param name="sqlNode">SQL Node object of type <see cref="SQLNode"/> to be verified.</param>
        /// <returns><c>true</c> if folder, <c>false</c> otherwise.</returns>
        public static bool IsFolderNode(this SQLNode sqlNode)
        {
            if (sqlNode == null) return false;
            return sqlNode.NodeType == "Folder";
        }

        /// <summary>
        /// Determines whether passed <see cref="SQLNode"/> should be skipped during Link or Commit operation
        /// </summary>
        /// <param name="sqlNode">Object to check</param>
        /// <returns><c>true</c> should be skipped, <c>false</c> should not be skipped.</returns>
        public static bool ShouldSkipNode(this SQLNode sqlNode)
        {
            // A null node is skipped rather than throwing. The checks run from cheapest to the
            // Framework lookup, and any single match is enough to skip.
            if (sqlNode == null)
                return true;

            if (sqlNode.NodeType == "Folder")
            {
                return true;
            }

            if (sqlNode.IsSystemObject)
            {
                return true;
            }

            // Objects that Framework.IsFrameworkObject recognises by schema and name are excluded
            // from Link and Commit, just like system objects.
            if (Domain.DatabaseLayer.Framework.Framework.IsFrameworkObject(sqlNode.Schema, sqlNode.Name))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Converts SQLNode to SQLObject
        /// </summary>
        /// <param name="sqlNode">Object to convert</param>
        /// <returns><see cref="SQLObject"/></returns>
        public static SQLObject ToSQLObject(this SQLNode sqlNode)
        {
            // There is no null check on sqlNode here, so callers must pass a real node. The object
            // class is derived from sqlNode.Type, while the skip checks use NodeType.
            return new SQLObject { Type = SelsaRen.Common.Scripting.SqlObjNameHelper.GetSQLObjectClass(sqlNode.Type), Schema = sqlNode.Schema, Name = sqlNode.Name };
        }

    }
}
