/*
 * Builds a Rule object from a parsed rule statement and adds it to the data object store under a
 * fresh id. The definition text is taken from the tree relative to the store's last GO position.
 * The name and schema come from the statement's qualified_name child. For CREATE RULE,
 * ProcessTechnicalComment can adjust that name through its ref argument before it is stored.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using Constants = SelsaRen.Common.ScriptMetadata.Internal.Constants;
using GrammarSymbol = SelsaRen.Common.ScriptMetadata.Internal.Constants.GrammarSymbol;
using Rule = SelsaRen.Common.ScriptMetadata.Internal.Objects.Rule;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    /// <summary>
    /// Loads rule into internal representation
    /// </summary>
    internal class RuleLoader : ObjectLoader
    {
        public RuleLoader(MetadataSource source):base(source)
        {
        }

        /// <summary>
        /// Load object
        /// </summary>
        /// <param name="root"></param>
        public override void LoadObject(NonterminalToken root)
        {
            var obj = new Rule(Source.DataObjectsStore);
            // The id is drawn before any property is filled, so each loaded rule consumes a new id
            // even when no name is found.
            obj.Id = GetNextId();
            // extract module text
            obj.Definition = ParsedTreeHelper.GetTextForCommentedObject(root, Source.DataObjectsStore.PreviousGo);

            // fill properties
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                switch (root.Tokens[i].Symbol.Index)
                {
                    // Only qualified_name children are read, and any other token is skipped. If
                    // several appear, the last one wins.
                    case GrammarSymbol.qualified_name:
                        // get name and schema
                        var objectName = ObjectName.GetObjectName(root.Tokens[i]);
                        // Only CREATE statements pass the name through ProcessTechnicalComment;
                        // any other rule statement keeps the name exactly as parsed.
                        if (root.Symbol.Index == GrammarSymbol.create_rule)
                        {
                            ProcessTechnicalComment(root, ref objectName);
                        }

                        obj.Name = objectName.Name;
                        obj.SchemaName = objectName.SchemaName;
                        break;
                }
            }

            // add or replace
            Source.DataObjectsStore.AddDataObject(obj);
        }
    }
}
