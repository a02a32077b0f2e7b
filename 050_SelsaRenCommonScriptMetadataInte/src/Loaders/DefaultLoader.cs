/*
 * Creates a Default object from a parsed default statement, storing the whole statement text as
 * its definition and taking its name and schema from the object-name child.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class DefaultLoader : ObjectLoader
    {
        public DefaultLoader(MetadataSource source) : base(source)
        {
        }
        /// <summary>
        /// Recognizes the specified root token.
        /// </summary>
        /// <param name="root">The root token.</param>
        public override void LoadObject(NonterminalToken root)
        {
            Default obj = new Default(Source.DataObjectsStore);
            obj.Id = GetNextId();
            // Definition is the full statement text from root, not just the value expression, with
            // PreviousGo passed along.
            obj.Definition = ParsedTreeHelper.GetTextForCommentedObject(root, Source.DataObjectsStore.PreviousGo);

            for (int i = 0; i < root.Tokens.Length; i++)
            {
                Token token = root.Tokens[i];
                if (token.Symbol.Index == TSqlConstants.INDEXCONSTANT_OBJECT_NAME)
                {
                    var mName = ObjectName.GetObjectName(token);
                    // The technical comment may adjust the name only for the create_default rule;
                    // any other rule keeps the parsed name. A later object-name child would
                    // overwrite an earlier one.
                    if(root.Symbol.Index == TSqlConstants.INDEXCONSTANT_NONTERMINAL_create_default)
                        ProcessTechnicalComment(root, ref mName);
                    obj.Name = mName.Name;
                    obj.SchemaName = mName.SchemaName;
                }
            }

            Source.DataObjectsStore.AddDataObject(obj);
        }
    }
}
