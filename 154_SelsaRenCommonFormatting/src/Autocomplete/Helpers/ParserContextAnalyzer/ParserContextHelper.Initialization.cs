/*
 * Maps partially typed SQL to parser contexts for autocomplete, and loads or builds the header
 * table that this mapping uses. The template generators pair SQL prefixes that stop where a user
 * would type next with the analyzer naming the expected context. GetContext parses text into a
 * parser stack and picks the header with the longest key that matches. It then matches that
 * header's tails to collect sub-contexts. CreateHeaders and InitializeContexts fill s_headers from
 * an embedded resource, a resource file or a fresh build, keyed by a hash of grammar assembly
 * files and source files.
 */
namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Security.Cryptography;

    using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
    using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Extenders;
    using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.HeaderStackAnalyzers;
    using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.SubContextDefinitions;
    using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.TailStackAnalyzers;
    using SelsaRen.Common.Formatting.Helpers;
    using SelsaRen.Common.GrammarParser;
    using SelsaRen.Common.GrammarParser.Tokens;

    /// <summary>
    /// Parser context helper
    /// </summary>
    public static partial class ParserContextHelper
    {
        /// <summary>
        /// Generates output template
        /// </summary>
        /// <param name="sql">Sql</param>
        private static void GenerateOutputClause(string sql)
        {
            // Each template joins the given statement prefix with an OUTPUT clause cut off at a
            // typing position: after OUTPUT, after a column, after a comma, after INTO, inside the
            // INTO column list or inside VALUES rows. The analyzer gives the context for that
            // position, and the extender wraps the result.
            AddTemplate(InvariantFormat("{0} OUTPUT ", sql), new AllExpressionContextExtender(new ObjectNameContextExtender(5)), new SimpleStackAnalyzer(ParserContext.OutputClauseDmlSelectList));
            AddTemplate(InvariantFormat("{0} OUTPUT a", sql), new ObjectNameContextExtender(5), new SimpleStackAnalyzer(ParserContext.OutputClauseDmlSelectList));
            AddTemplate(InvariantFormat("{0} OUTPUT a,", sql), new AllExpressionContextExtender(new ObjectNameContextExtender(5)), new SimpleStackAnalyzer(ParserContext.OutputClauseDmlSelectList));
            // Positions after INTO and inside the INTO column list use only an
            // ObjectNameContextExtender, with a different argument for each, and no
            // AllExpressionContextExtender.
            AddTemplate(InvariantFormat("{0} OUTPUT a INTO ", sql), new ObjectNameContextExtender(4), new SimpleStackAnalyzer(ParserContext.OutputClauseInto));
            AddTemplate(InvariantFormat("{0} OUTPUT a INTO t (", sql), new ObjectNameContextExtender(2), new SimpleStackAnalyzer(ParserContext.OutputClauseIntoColumn));
            AddTemplate(InvariantFormat("{0} OUTPUT a INTO t (c1, ", sql), new ObjectNameContextExtender(2), new SimpleStackAnalyzer(ParserContext.OutputClauseIntoColumn));
            // A second OUTPUT after an INTO target maps to OutputClauseDmlSelectList2, so it is
            // told apart from the first OUTPUT list.
            AddTemplate(InvariantFormat("{0} OUTPUT a INTO a OUTPUT ", sql), new AllExpressionContextExtender(new ObjectNameContextExtender(5)), new SimpleStackAnalyzer(ParserContext.OutputClauseDmlSelectList2));
            AddTemplate(InvariantFormat("{0} OUTPUT a INTO a VALUES( ", sql), new AllExpressionContextExtender(new ObjectNameContextExtender(5)), new SimpleStackAnalyzer(ParserContext.InsertTableValues));
            AddTemplate(InvariantFormat("{0} OUTPUT a INTO a VALUES(a,", sql), new AllExpressionContextExtender(new ObjectNameContextExtender(5)), new SimpleStackAnalyzer(ParserContext.InsertTableValues));
            AddTemplate(InvariantFormat("{0} OUTPUT a INTO a VALUES(a), ( ", sql), new AllExpressionContextExtender(new ObjectNameContextExtender(5)), new SimpleStackAnalyzer(ParserContext.InsertTableValues));
            AddTemplate(InvariantFormat("{0} OUTPUT a INTO a VALUES(a), (a,", sql), new AllExpressionContextExtender(new ObjectNameContextExtender(5)), new SimpleStackAnalyzer(ParserContext.InsertTableValues));
            AddTemplate(InvariantFormat("{0} OUTPUT a INTO a OUTPUT a,", sql), new AllExpressionContextExtender(new ObjectNameContextExtender(5)), new SimpleStackAnalyzer(ParserContext.OutputClauseDmlSelectList2));
        }

        /// <summary>
        /// Generates table hints templates
        /// </summary>
        /// <param name="sql">Sql</param>
        private static void GenerateTableHintsTemplates(string sql)
        {
            // Table hint templates pass a null extender, so only the analyzer's context applies.
            // They cover a table with and without an alias and with and without TABLESAMPLE, each
            // right after "WITH (" and after one hint and a comma.
            AddTemplate(InvariantFormat("{0} table1 WITH (", sql), null, new SimpleStackAnalyzer(ParserContext.FromDataSourceHints));
            AddTemplate(InvariantFormat("{0} table1 WITH (HOLDLOCK,", sql), null, new SimpleStackAnalyzer(ParserContext.FromDataSourceHints));
            AddTemplate(InvariantFormat("{0} table1 alias1 WITH (", sql), null, new SimpleStackAnalyzer(ParserContext.FromDataSourceHints));
            AddTemplate(InvariantFormat("{0} table1 alias1 WITH (HOLDLOCK,", sql), null, new SimpleStackAnalyzer(ParserContext.FromDataSourceHints));
            AddTemplate(InvariantFormat("{0} table1 alias1 TABLESAMPLE (1) WITH (", sql), null, new SimpleStackAnalyzer(ParserContext.FromDataSourceHints));
            AddTemplate(InvariantFormat("{0} table1 alias1 TABLESAMPLE (1) WITH (HOLDLOCK,", sql), null, new SimpleStackAnalyzer(ParserContext.FromDataSourceHints));
            AddTemplate(InvariantFormat("{0} table1 TABLESAMPLE (1) WITH (", sql), null, new SimpleStackAnalyzer(ParserContext.FromDataSourceHints));
            AddTemplate(InvariantFormat("{0} table1 TABLESAMPLE (1) WITH (HOLDLOCK,", sql), null, new SimpleStackAnalyzer(ParserContext.FromDataSourceHints));

            // With the empty alias, the formatted text has two spaces after table1, for example
            // "... table1  WITH (INDEX (". Each loop pass adds ten templates, with and without
            // TABLESAMPLE.
            foreach (string alias in new[] { string.Empty, "alias1" })
            {
                AddTemplate(InvariantFormat("{0} table1 {1} TABLESAMPLE (1) WITH (FORCESEEK (", sql, alias), null, new SimpleStackAnalyzer(ParserContext.WithIndexValue));
                // Only the inner parenthesis after a FORCESEEK index name maps to
                // WithIndexColumnName. The other positions inside FORCESEEK or INDEX map to
                // WithIndexValue.
                AddTemplate(InvariantFormat("{0} table1 {1} TABLESAMPLE (1) WITH (FORCESEEK (indx (", sql, alias), null, new SimpleStackAnalyzer(ParserContext.WithIndexColumnName));
                AddTemplate(InvariantFormat("{0} table1 {1} TABLESAMPLE (1) WITH (INDEX (", sql, alias), null, new SimpleStackAnalyzer(ParserContext.WithIndexValue));
                AddTemplate(InvariantFormat("{0} table1 {1} TABLESAMPLE (1) WITH (INDEX (indx, ", sql, alias), null, new SimpleStackAnalyzer(ParserContext.WithIndexValue));
                AddTemplate(InvariantFormat("{0} table1 {1} TABLESAMPLE (1) WITH (INDEX = (", sql, alias), null, new SimpleStackAnalyzer(ParserContext.WithIndexValue));

                AddTemplate(InvariantFormat("{0} table1 {1} WITH (FORCESEEK (", sql, alias), null, new SimpleStackAnalyzer(ParserContext.WithIndexValue));
                AddTemplate(InvariantFormat("{0} table1 {1} WITH (FORCESEEK (indx (", sql, alias), null, new SimpleStackAnalyzer(ParserContext.WithIndexColumnName));
                AddTemplate(InvariantFormat("{0} table1 {1} WITH (INDEX (", sql, alias), null, new SimpleStackAnalyzer(ParserContext.WithIndexValue));
                AddTemplate(InvariantFormat("{0} table1 {1} WITH (INDEX (indx, ", sql, alias), null, new SimpleStackAnalyzer(ParserContext.WithIndexValue));
                AddTemplate(InvariantFormat("{0} table1 {1} WITH (INDEX = (", sql, alias), null, new SimpleStackAnalyzer(ParserContext.WithIndexValue));
            }
        }

        /// <summary>
        /// Gets the context
        /// </summary>
        /// <param name="sql">SQL</param>
        /// <param name="parserStack">Parser stack</param>
        /// <param name="parserContextDefinition">Parser context definition</param>
        /// <param name="tokens">Tokenized sql</param>
        private static void GetContext(string sql, out ParserStack parserStack, out ParserContextDefinition parserContextDefinition, IList<TerminalToken> tokens)
        {
            // The definition is created before any check, so the out parameter is always set, even
            // when parsing yields no stack.
            parserContextDefinition = new ParserContextDefinition();
            parserStack = GrammarParserHelper.GetStack(sql, tokens);

            // A null stack or null state ids skip matching, and the else branch records a single
            // Error context.
            if (parserStack != null && parserStack.GetStateIds() != null)
            {
                HeaderItem matchedHeader = null;
                ContextDefinition matchedContext = null;
                // Starting at -1 lets the first matching header be taken even if its key is empty.
                int matchedLength = -1;

                foreach (KeyValuePair<int[], HeaderItem> header in Headers)
                {
                    // Headers whose key is no longer than the best match so far are skipped, so
                    // the longest matching key wins. For keys of length 3 and 5 that both match,
                    // length 5 is chosen in either order. On a tie, the first one enumerated
                    // stays.
                    if (header.Key.Length <= matchedLength)
                    {
                        continue;
                    }

                    // The header's own analyzer decides, from the stack and the key, whether it
                    // matches and which context results. A null result means no match.
                    ContextDefinition matchedContextInner = header.Value.HeaderAnalyzer.GetMatchedContext(parserStack, header.Key);

                    if (matchedContextInner != null)
                    {
                        matchedHeader = header.Value;
                        matchedContext = matchedContextInner;
                        matchedLength = header.Key.Length;
                    }
                }

                // When no header matched, the definition is returned with no contexts and no
                // sub-contexts.
                if (matchedContext != null)
                {
                    // Tails work on a clone, so TrimEnd below never shortens the stack returned to
                    // the caller.
                    ParserStack stackClone = parserStack.Clone();

                    // If there's only one token in the stack, don't try to match the tails
                    if (stackClone.OriginallyStack.Count == 1)
                    {
                        // For a one-token stack, only a None sub-context is recorded and the
                        // method returns. The matched context is not added to ContextDefinitions.
                        parserContextDefinition.SubContexts.Insert(0, new SubContextDefinition(ParserSubContext.None));
                        return;
                    }

                    SubContextDefinition originalSubContext = null;

                    if (matchedHeader.Tails.Count > 0)
                    {
                        // The index grows only when a tail matches, so matched sub-contexts sit at
                        // the front of the list in the order the tails are enumerated.
                        int subContextIndex = 0;
                        foreach (KeyValuePair<int[], ITailStackAnalyzer> tail in matchedHeader.Tails)
                        {
                            SubContextDefinition subContext;
                            int currentStackOffset;
                            // MatchTail gives a sub-context, or null when the tail doesn't match,
                            // plus the stack offset it reached.
                            MatchTail(tail.Value, tail.Key, stackClone, out subContext, out currentStackOffset);

                            if (subContext != null)
                            {
                                int step = currentStackOffset;
                                originalSubContext = subContext;
                                parserContextDefinition.SubContexts.Insert(subContextIndex, originalSubContext);

                                // Only an ObjectName sub-context trims the clone by that offset,
                                // so the tails that follow are matched against the shortened
                                // stack.
                                if (subContext.SubContext == ParserSubContext.ObjectName)
                                {
                                    stackClone.TrimEnd(step);
                                }

                                subContextIndex++;
                            }
                        }
                    }

                    // The header's context is kept if any tail matched. Otherwise it is kept only
                    // when it is marked as an exact match, and the definition is left empty.
                    if (originalSubContext != null)
                    {
                        parserContextDefinition.ContextDefinitions.Add(matchedContext);
                    }
                    else
                    {
                        if (matchedContext.ExactMatch)
                        {
                            parserContextDefinition.ContextDefinitions.Add(matchedContext);
                        }
                    }
                }
            }
            else
            {
                parserContextDefinition.ContextDefinitions.Add(new ContextDefinition(ParserContext.Error));
            }
        }

        /// <summary>
        /// Gets partition function values scripts
        /// </summary>
        /// <returns>Partition function values scripts</returns>
        private static IEnumerable<string> GetPartitionFunctionValuesScripts()
        {
            // Two collation choices, three RANGE forms and two value-list positions give 2 × 3 × 2
            // = 12 scripts. Each one stops inside the FOR VALUES list.
            List<string> sqlItems = new List<string>();

            foreach (string collate in new[] { string.Empty, " COLLATE Albanian_BIN" })
            {
                foreach (string type in new[] { string.Empty, " LEFT", " RIGHT" })
                {
                    sqlItems.Add(InvariantFormat("CREATE PARTITION FUNCTION pf (NVARCHAR(20){0}) AS RANGE{1} FOR VALUES (", collate, type));
                    sqlItems.Add(InvariantFormat("CREATE PARTITION FUNCTION pf (NVARCHAR(20){0}) AS RANGE{1} FOR VALUES (1, ", collate, type));
                }
            }

            return sqlItems;
        }

        /// <summary>
        /// Gets queue procedure scripts
        /// </summary>
        /// <returns>Queue procedure scripts</returns>
        private static IEnumerable<string> GetQueueProcedureScripts()
        {
            // Two STATUS choices and two EXECUTE AS choices give 4 scripts, each ending right
            // after "PROCEDURE_NAME = ".
            List<string> sqlItems = new List<string>();

            foreach (string s1 in new[] { string.Empty, "STATUS = ON, " })
            {
                foreach (string s2 in new[] { string.Empty, "EXECUTE AS SELF, " })
                {
                    sqlItems.Add(InvariantFormat("CREATE QUEUE q WITH {0} ACTIVATION ({1}PROCEDURE_NAME = ", s1, s2));
                }
            }

            return sqlItems;
        }

        /// <summary>
        /// Initializes contexts
        /// </summary>
        private static void InitializeContexts()
        {
            // Headers are loaded only if not already set, and the embedded resource is asked for
            // with hash 0. The "as" cast leaves s_headers null when the resource doesn't yield a
            // HeadersHash.
            if (s_headers == null)
            {
                s_headers = ResourceHelper.GetResourceAsSerializable(HEADERS_RESOURCE_FULL_NAME, 0) as HeadersHash;
            }

            // The event is set whether or not loading produced headers, so anything waiting on it
            // can go on.
            s_headerLoadingEvent.Set();
        }

        /// <summary>
        /// Returns resources hash
        /// </summary>
        /// <returns>Hash</returns>
        private static int GetResourceHash()
        {
            // The hash is computed only when the directory of the headers resource file exists.
            // Otherwise 0 is returned.
            string dir = Path.GetDirectoryName(HEADERS_RESOURCE_FILE_NAME);

            if (dir != null && Directory.Exists(dir))
            {
                int hash = 0;

                // XOR combines the file hashes, so the result doesn't depend on the order the
                // files are enumerated.
                foreach (FileStream fileStream in Assembly.GetAssembly(typeof(Grammar)).GetFiles())
                {
                    hash ^= GetStreamHash(fileStream);
                }

                foreach (string path in Directory.GetFiles(dir, "*.cs", SearchOption.AllDirectories))
                {
                    using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
                    {
                        hash ^= GetStreamHash(fileStream);
                    }
                }

                // A computed result of 0 becomes -1, so a real hash is never confused with the 0
                // returned when the directory is missing or with the 0 that InitializeContexts
                // passes.
                if (hash == 0)
                {
                    hash = -1;
                }

                return hash;
            }

            return 0;
        }

        /// <summary>
        /// Computes stream hash
        /// </summary>
        /// <param name="stream">Stream</param>
        /// <returns>Stream hash</returns>
        private static int GetStreamHash(Stream stream)
        {
            int hash = 0;
            // MD5 gives 16 bytes, read from the stream's current position.
            byte[] hashValue = MD5.Create().ComputeHash(stream);

            // Here end is 16 / 4 = 4, so the ints at byte offsets 0, 4, 8 and 12 are XORed into
            // one value.
            for (int i = 0, end = hashValue.Length / 4; i < end; i++)
            {
                hash ^= BitConverter.ToInt32(hashValue, 4 * i);
            }

            return hash;
        }

        /// <summary>
        /// Create headers
        /// </summary>
        public static void CreateHeaders()
        {
            // Lookup order is the embedded resource for this hash, then the resource file for this
            // hash, then a full build. Only the full build writes a new resource file.
            int resourceHash = GetResourceHash();
            s_headers = ResourceHelper.GetResourceAsSerializable(HEADERS_RESOURCE_FULL_NAME, resourceHash) as HeadersHash;

            if (s_headers == null)
            {
                s_headers = ResourceHelper.GetResourceFileAsSerializable(HEADERS_RESOURCE_FILE_NAME, resourceHash) as HeadersHash;

                if (s_headers == null)
                {
                    // s_headers is given an empty table before InitializeHeaders runs, and that
                    // same object is then written with the hash.
                    s_headers = new HeadersHash();
                    InitializeHeaders();
                    ResourceHelper.CreateResourceFile(HEADERS_RESOURCE_FILE_NAME, s_headers, resourceHash);
                }
            }
        }
    }
}
