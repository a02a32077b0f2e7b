/*
 * Builds a Rule object from a rule statement's parse tree, capturing its definition text and its
 * schema-qualified name, and adds it to the metadata store.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    class RuleLoader : ObjectLoader
    {
        #region Constructor
        
        public RuleLoader(MetadataSource source) : base(source)
        {
        }

        #endregion

        #region Methods

        #region ObjectLoader overrides
        
        /// <summary>
        /// The rule is always added, even if no SchemedDbObject token is present and Name and
        /// SchemaName stay unset. If several such tokens appear, the last one sets the name.
        /// </summary>
        public override void LoadObject(NonterminalToken root)
        {
            // The Definition is cut from the tree's text using the store's PreviousGo value.
            Rule routine = new Rule(Source.DataObjectsStore)
            {
                Id = GetNextId(),
                Definition = ParsedTreeHelper.GetTextForCommentedObject(root, Source.DataObjectsStore.PreviousGo)
            };

            for (int i = 0; i < root.Tokens.Length; i++)
            {
                Token token = root.Tokens[i];
                if (token.Symbol.Index == TokenTypes.SchemedDbObject)
                {
                    ObjectName objectName = ObjectName.GetObjectName(token);
                    if (root.Symbol.Index == TokenTypes.CreateRuleStatement)
                    {
                        // Only for CREATE RULE, ProcessTechnicalComment may rewrite objectName by
                        // reference before its parts are copied to the rule.
                        ProcessTechnicalComment(root, ref objectName);
                    }

                    routine.Name = objectName.Name;
                    routine.SchemaName = objectName.SchemaName;
                }
            }

            Source.DataObjectsStore.AddDataObject(routine);
        }
        
        #endregion

        #endregion
    }
}
