/*
 * Holds the flags that the smart-rename helpers switch while reporting references, on top of the
 * base global refactor context. By default no old-name alias is generated, object names are
 * changed, and columns need a schema.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRename
{
    /// <summary>
    /// Class that implement Global refactor context for the rename
    /// </summary>
    internal class SmartRenameContext : RefactorTextObjectGlobalContext
    {
        private bool needGenerateAliasOldName;
        internal bool NeedGenerateAliasOldName
        {
            get { return needGenerateAliasOldName; }
            set { needGenerateAliasOldName = value; }
        }

        private bool needChangeObjectName;
        internal bool NeedChangeObjectName
        {
            get { return needChangeObjectName; }
            set { needChangeObjectName = value; }
        }

        /// <summary>
        /// DataSourceProcessHelper sets this to the inverse of whether an old-name alias is
        /// generated for the current data source.
        /// </summary>
        private bool needSchemaForColumn = true;
        internal bool NeedSchemaForColumn
        {
            get { return needSchemaForColumn; }
            set { needSchemaForColumn = value; }
        }

        /// <summary>
        /// Created empty by the constructor; the property returns this same mutable list, so
        /// callers add pairs to it directly.
        /// </summary>
        private readonly List<KeyValuePair<Token, Token>> modifiedObjects;
        internal List<KeyValuePair<Token, Token>> ModifiedObjects
        {
            get { return modifiedObjects; }
        }

        public SmartRenameContext(RefactorTextObjectHelper helper, SqlObject processedObject)
            : base(helper, processedObject)
        {
            needGenerateAliasOldName = false;
            needChangeObjectName = true;
            modifiedObjects = new List<KeyValuePair<Token, Token>>();
        }
    }
}
