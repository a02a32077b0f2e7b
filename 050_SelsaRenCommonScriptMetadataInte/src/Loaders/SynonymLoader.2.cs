/*
 * Builds a Synonym from a CREATE SYNONYM tree and adds it to the source's data-object store. Each
 * object_name node is classified by the token just before it. After SYNONYM it gives the synonym's
 * schema and name; after FOR it gives the base object, stored as a whole ObjectName.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Generated;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class SynonymLoader : ObjectLoader
    {
        public SynonymLoader(MetadataSource source)
            : base(source)
        {
        }

        public override void LoadObject(NonterminalToken root)
        {
            Synonym synonym = new Synonym(Source.DataObjectsStore);

            // The id comes from the ObjectLoader base class.
            synonym.Id = GetNextId();

            List<int> resultIndexes = new List<int>();
            resultIndexes.Add((int)CreateSection.object_name);

            foreach (Token objectToken in ParsedTreeHelper.FindTokens(root, resultIndexes, null, resultIndexes))
            {
                if (ParsedTreeHelper.GetPreviousToken(objectToken).Symbol.Index == (int)CreateSection.SYNONYM)
                {
                    ObjectName synonymNames = ObjectName.GetObjectName(objectToken);

                    // No "dbo" default is applied here, so an unqualified synonym keeps whatever
                    // schema ObjectName returns.
                    synonym.SchemaName = synonymNames.SchemaName;
                    synonym.Name = synonymNames.Name;
                }

                if (ParsedTreeHelper.GetPreviousToken(objectToken).Symbol.Index == (int)CreateSection.FOR)
                {
                    synonym.BaseObjectName = ObjectName.GetObjectName(objectToken);
                }
            }

            Source.DataObjectsStore.AddDataObject(synonym);
        }
    }
}
