/*
 * Builds and updates partition-scheme metadata objects from parsed SQL statement trees. LoadObject
 * picks the handler from the root symbol: a create statement builds a new PartitionScheme from the
 * root's direct child tokens and adds it to the shared DataObjectsStore. An alter statement looks
 * up a scheme of that name already in the store and may record one more filegroup on it. Problems
 * are reported through SaveError on the store instead of by throwing, so an alter can only take
 * effect after the matching create has been loaded.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Properties;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class PartitionSchemeLoader : ILoader
    {
        /// <summary>
        /// Shared source whose DataObjectsStore is used both to add new schemes and to look up
        /// schemes and filegroups.
        /// </summary>
        private readonly MetadataSource source;

        public PartitionSchemeLoader(MetadataSource metadataSource)
        {
            source = metadataSource;
        }

        public void LoadObject(NonterminalToken root)
        {
            // A root symbol that matches neither statement kind is ignored without any error.
            var symbolIndex = root.Symbol.Index;

            if (symbolIndex == (int)SqlSymbols.createPartitionSchemeStatement)
            {
                CreateObject(root);
            }

            if (symbolIndex == (int)SqlSymbols.alterPartitionSchemeStatement)
            {
                AlterObject(root);
            }
        }

        private void CreateObject(NonterminalToken root)
        {
            var item = new PartitionScheme(source.DataObjectsStore);
            // The id is taken before any token is read, so a scheme gets an id even when no name
            // token is found.
            item.Id = GeneratingHelper.GetNextId(SqlTypes.PartitionScheme);

            for (int index = 0; index < root.Tokens.Length; index++)
            {
                var token = root.Tokens[index];
                if (token.Symbol.Index == (int)SqlSymbols.id)
                {
                    // An id token is classified by the token just before it: after SCHEME it is
                    // the scheme name, after FUNCTION the function name, and after anything else
                    // it is ignored.
                    var prevToken = ParsedTreeHelper.GetPreviousToken(token);
                    if (prevToken.Symbol.Index == (int)SqlSymbols.SCHEME)
                    {
                        item.Name = ObjectName.GetObjectName(token).Name;
                    }
                    else if (prevToken.Symbol.Index == (int)SqlSymbols.FUNCTION)
                    {
                        item.FunctionName = ObjectName.GetObjectName(token).Name;
                    }
                }
                else if (token.Symbol.Index == (int)SqlSymbols.ALL)
                {
                    // Only a direct child ALL token sets this flag, and nothing in this method
                    // clears it.
                    item.IsApplyToAll = true;
                }
                else if (token.Symbol.Index == (int)SqlSymbols.filegroupNames)
                {
                    var startTokens = new List<int>();
                    startTokens.Add((int)SqlSymbols.id);
                    startTokens.Add((int)SqlSymbols.comma);
                    // Id and comma tokens found under the filegroup list are collected, and each
                    // one becomes one entry in the array, in the order FindTokens returns them.
                    var allTokens = ParsedTreeHelper.FindTokens(token.AsNonterminal, startTokens, null, startTokens);

                    var names = new ObjectName[allTokens.Count];

                    int i = 0;
                    foreach (Token el in allTokens)
                    {
                        names[i++] = ObjectName.GetObjectName(el);
                    }

                    item.FilegroupNames = names;
                }
            }

            // The scheme is added even when its name or function name was never set.
            source.DataObjectsStore.AddDataObject(item);
        }

        private void AlterObject(NonterminalToken root)
        {
            PartitionScheme item = null;
            for (int index = 0; index < root.Tokens.Length; index++)
            {
                var token = root.Tokens[index];
                // Only the first id child is taken as the scheme name; the loop breaks there
                // whether or not the lookup succeeds.
                if (token.Symbol.Index == (int)SqlSymbols.id)
                {
                    var name = ObjectName.GetObjectName(token);
                    item = source.DataObjectsStore.FindObject(SqlTypes.PartitionScheme, name.Name) as PartitionScheme;
                    if (item == null)
                    {
                        source.DataObjectsStore.SaveError(
                            Resources.IgnoreAlterObject,
                            SqlTypes.PartitionScheme,
                            name.Name);
                    }

                    break;
                }
            }

            if (item != null)
            {
                // The last non-comment child is read as the filegroup to record, and any other
                // kind of token leaves the scheme unchanged.
                var partitionToken = ParsedTreeHelper.GetLastChildSkipComments(root);
                if (partitionToken.Symbol.Index == (int)SqlSymbols.id
                    || partitionToken.Symbol.Index == (int)SqlSymbols.comma)
                {
                    var fileGroupName = ObjectName.GetObjectName(partitionToken);

                    if (source.DataObjectsStore.FindObject(SqlTypes.FileGroup, fileGroupName.Name) == null)
                    {
                        source.DataObjectsStore.SaveError(
                            Resources.IgnoreObjectFilegroupNotFound,
                            SqlTypes.FileGroup,
                            this,
                            fileGroupName.Name);
                        // An unknown filegroup stops the alter before ResolveLinks is called.
                        return;
                    }

                    // ResolveLinks runs before FunctionFanout is read below.
                    item.ResolveLinks();

                    // When the fanout is zero or less, for an ALL TO scheme or a shorter list, the
                    // filegroup is still checked but the scheme's filegroup list stays unchanged.
                    if (item.FunctionFanout > 0 && !item.IsApplyToAll)
                    {
                        // The filegroup is written at position FunctionFanout, so a fanout of 3
                        // stores the name in FilegroupNames[3]; a list of one filegroup per
                        // partition is grown by that slot.
                        ObjectName[] names = item.FilegroupNames;
                        if (names.Length == item.FunctionFanout)
                        {
                            // Array.Resize puts a new array in the local variable, so it has to be
                            // stored back on the item.
                            Array.Resize(ref names, item.FunctionFanout + 1);
                            item.FilegroupNames = names;
                        }
                        // A list already longer than the fanout has its entry overwritten; with
                        // fanout 3 and five names, FilegroupNames[3] is replaced.
                        if (names.Length > item.FunctionFanout)
                            names[item.FunctionFanout] = fileGroupName;
                    }
                }
            }
        }
    }
}
