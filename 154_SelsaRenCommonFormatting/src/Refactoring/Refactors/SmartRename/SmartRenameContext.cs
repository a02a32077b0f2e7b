/*
 * Creates a fresh rename context on each GetContext call from the helper and object given to the
 * generator. Each context starts with an empty ModifiedObjects list, with NeedChangeObjectName and
 * NeedSchemaForColumn true, and with NeedGenerateAliasOldName false.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRename
{
    internal class SmartRenameContextGenerator : RefactorTextObjectGlobalContextGenerator
    {
        private readonly SmartRenameHelper helper;
        private readonly SqlObject obj;

        internal SmartRenameContextGenerator(SmartRenameHelper helper, SqlObject obj)
        {
            this.helper = helper;
            this.obj = obj;
        }

        internal override RefactorTextObjectGlobalContext GetContext()
        {
            return new SmartRenameContext(helper, obj);
        }
    }

    internal class SmartRenameContext : RefactorTextObjectGlobalContext
    {
        public SmartRenameContext(RefactorTextObjectHelper helper, SqlObject processedObject)
            : base(helper, processedObject)
        {
            NeedGenerateAliasOldName = false;
            NeedChangeObjectName = true;
            ModifiedObjects = new List<KeyValuePair<Token, Token>>();
        }

        internal bool NeedSchemaForColumn { get; set; } = true;

        /// <summary>
        /// Token pairs recorded by the expression refactor for changed subtrees; the list itself
        /// cannot be replaced, only filled.
        /// </summary>
        internal List<KeyValuePair<Token, Token>> ModifiedObjects { get; }

        /// <summary>
        /// The select refactor clears this only temporarily, while its base class checks data
        /// sources.
        /// </summary>
        internal bool NeedChangeObjectName { get; set; }

        internal bool NeedGenerateAliasOldName { get; set; }
    }
}
