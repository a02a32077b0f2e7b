/*
 * Builds PartitionScheme objects from CREATE PARTITION SCHEME statements and applies ALTER
 * PARTITION SCHEME to them in the store. Creation reads the scheme and function names, the ALL
 * flag and the list of filegroup names from the statement's direct children, then adds the object.
 * Alteration finds the stored scheme by name and takes the statement's last non-comment child as a
 * filegroup name. It checks that this filegroup exists in the store before placing it in
 * FilegroupNames.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class PartitionSchemeLoader : ILoader
    {
        readonly MetadataSource m_source;

        public PartitionSchemeLoader(MetadataSource metadataSource)
        {
            m_source = metadataSource;
        }

        /// <summary>
        /// Roots of any other statement are ignored.
        /// </summary>
        public void LoadObject(NonterminalToken root)
        {
            if (root.Symbol.Index == GrammarIndexes.create_partition_scheme_statement)
            {
                CreateObject(root);
            }

            if (root.Symbol.Index == GrammarIndexes.alter_partition_scheme_statement)
            {
                AlterObject(root);
            }
        }

        private void AlterObject(NonterminalToken root)
        {
            PartitionScheme pScheme = null;

            // Only the first database_object_name child is looked up. The loop stops after it
            // whether or not the scheme exists.
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                if (root.Tokens[i].Symbol.Index == GrammarIndexes.database_object_name)
                {
                    ObjectName objName = ObjectName.GetObjectName(root.Tokens[i]);
                    var obj = m_source.DataObjectsStore.FindObject(SqlTypes.PartitionScheme, objName.Name);
                    
                    pScheme = obj as PartitionScheme;

                    if (pScheme != null)
                    {
                        break;
                    }
                    else
                    {
                        m_source.DataObjectsStore.SaveError(string.Format("Alter operation was ignored for object ({0}) {1}",
                                                                        SqlTypes.PartitionFunction, objName.Name));
                        break;
                    }
                }
            }

            if (pScheme == null) return;

            // The filegroup is expected as the statement's final child, and comments after it are
            // skipped.
            Token token = ParsedTreeHelper.GetLastChildSkipComments(root);

            // Any other kind of last child ends the alter silently, with no error logged and no
            // change made.
            if (token.Symbol.Index != GrammarIndexes.database_object_name &&
                token.Symbol.Index != GrammarIndexes.QUOTE_STRING)
            {
                return;
            }
            
            ObjectName fgName = ObjectName.GetObjectName(token);

            // The filegroup must already be in the store. Otherwise the alter is logged as
            // ignored.
            var fg = m_source.DataObjectsStore.FindObject(SqlTypes.FileGroup, fgName.Name);

            if (fg == null)
            {
                m_source.DataObjectsStore.SaveError(string.Format("{0} {1} ignored. Filegroup [{2}] not found.",
                                                                  SqlTypes.FileGroup,
                                                                  this,
                                                                  fgName.Name));
                return;
            }

            // Links are resolved before FunctionFanout, IsApplyToAll and FilegroupNames are read
            // below.
            pScheme.ResolveLinks();
            // The filegroup goes in the slot at index FunctionFanout, one past what a zero-based
            // list of FunctionFanout entries would hold, so FilegroupNames is grown by that slot
            // when it holds one filegroup per partition. A fanout of zero or less, an ALL TO
            // scheme or a shorter list skips the assignment.
            if(pScheme.FunctionFanout > 0 && !pScheme.IsApplyToAll)
            {
                ObjectName[] names = pScheme.FilegroupNames;
                if (names.Length == pScheme.FunctionFanout)
                {
                    System.Array.Resize(ref names, pScheme.FunctionFanout + 1);
                    pScheme.FilegroupNames = names;
                }
                if (names.Length > pScheme.FunctionFanout)
                    names[pScheme.FunctionFanout] = fgName;
            }
        }

        private void CreateObject(NonterminalToken root)
        {
            PartitionScheme pScheme = new PartitionScheme(m_source.DataObjectsStore);

            pScheme.Id = GeneratingHelper.GetNextId(SqlTypes.PartitionScheme);

            for (int i = 0; i < root.Tokens.Length; i++)
            {
                // Which name this is depends on the keyword before it: after SCHEME it names the
                // scheme, and after PARTITION it names the partition function. Any other
                // predecessor sets neither.
                if (root.Tokens[i].Symbol.Index == GrammarIndexes.database_object_name)
                {
                    Token t = ParsedTreeHelper.GetPreviousToken(root.Tokens[i]);

                    if (t.Symbol.Index == GrammarIndexes.SCHEME)
                    {
                        pScheme.Name = ObjectName.GetObjectName(root.Tokens[i]).Name;
                    }

                    if (t.Symbol.Index == GrammarIndexes.PARTITION)
                    {
                        pScheme.FunctionName = ObjectName.GetObjectName(root.Tokens[i]).Name;
                    }
                }

                // An ALL token anywhere among the direct children sets IsApplyToAll. The filegroup
                // list is still read below.
                if (root.Tokens[i].Symbol.Index == GrammarIndexes.ALL)
                {
                    pScheme.IsApplyToAll = true;
                }

                if (root.Tokens[i].Symbol.Index == GrammarIndexes.database_objects_list)
                {
                    List<int> tokenIndexes = new List<int>();
                    tokenIndexes.Add(GrammarIndexes.database_object_name);
                    tokenIndexes.Add(GrammarIndexes.QUOTE_STRING);
                    // Filegroups may be written as names or as quoted strings, and the same index
                    // list is passed as the last argument. Each found token becomes one
                    // FilegroupNames entry, in the order FindTokens returns them.
                    var tokens = ParsedTreeHelper.FindTokens(root.Tokens[i].AsNonterminal, tokenIndexes, null, tokenIndexes);
                    ObjectName[] fgNames = new ObjectName[tokens.Count];

                    int j = 0;
                    foreach (Token token in tokens)
                    {
                        fgNames[j++] = ObjectName.GetObjectName(token);
                    }

                    pScheme.FilegroupNames = fgNames;
                }
            }

            m_source.DataObjectsStore.AddDataObject(pScheme);
        }
    }
}
