/*
 * Builds a Synonym object from a parsed synonym statement and adds it to the store.
 * ObjectIdentifier tokens are sorted by the token before them. The one after NamedProcHyphen
 * supplies the synonym's own schema and name. The one after SynonmH becomes BaseObjectName and
 * keeps the full ObjectName. The synonym is stored even if neither identifier is found.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    class SynonymLoader : ObjectLoader
    {
        public SynonymLoader(MetadataSource source)
            : base(source)
        { }

        public override void LoadObject(NonterminalToken root)
        {
            Synonym synonym = new Synonym(Source.DataObjectsStore);
            synonym.Id = GetNextId();

            List<int> idList = new List<int>();
            idList.Add((int)SqlGrammarMap.ObjectIdentifier);

            foreach (Token token in root.FindTokens(idList, null, idList))
            {
                if (token.GetPreviousToken().Symbol.Index == (short)SqlGrammarMap.NamedProcHyphen)
                {
                    ObjectName name = ObjectName.GetObjectName(token);
                    // Schema and name both come from the same parsed identifier, so a two-part
                    // name fills both properties.
                    synonym.SchemaName = name.SchemaName;
                    synonym.Name = name.Name;
                }

                if (token.GetPreviousToken().Symbol.Index == (short)SqlGrammarMap.SynonmH)
                    synonym.BaseObjectName = ObjectName.GetObjectName(token);
            }

            Source.DataObjectsStore.AddDataObject(synonym);
        }
    }
}
