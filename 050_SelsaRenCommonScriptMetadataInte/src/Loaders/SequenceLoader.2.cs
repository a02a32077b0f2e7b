/*
 * Builds Sequence metadata objects from parsed CREATE SEQUENCE statements, and applies ALTER
 * SEQUENCE options to sequences already in the source's data-object store. LoadObject picks the
 * path from the root's symbol index. The create path starts a new Sequence with defaults, lets
 * each option node overwrite them, falls back to int-range limits when no AS type was given, and
 * then adds the sequence to the store. The alter path finds the stored sequence by schema and name
 * and edits it in place, so a CREATE must be loaded before its ALTER can take effect.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class SequenceLoader : ObjectLoader
    {
        public SequenceLoader(MetadataSource source)
            : base(source)
        {
        }

        /// <summary>
        /// The two checks are separate ifs. A root matching neither index is ignored without
        /// recording any error.
        /// </summary>
        public override void LoadObject(NonterminalToken root)
        {
            if (root.Symbol.Index == (int)CreateSection.createSequence)
            {
                LoadCreateObject(root);
            }

            if (root.Symbol.Index == (int)AlterSection.createAlterSequence)
            {
                LoadAlterObject(root);
            }
        }

        private void LoadCreateObject(NonterminalToken root)
        {
            Sequence sequence = new Sequence(Source.DataObjectsStore);
            // The id comes from a per-type counter in GeneratingHelper, not from the name.
            sequence.Id = GeneratingHelper.GetNextId(SqlTypes.Sequence);

            // If there is no name node, Name stays unset, but the sequence is still built and
            // added below.
            NonterminalToken sequenceNameToken = root.FindTokenNonRecursive((int)CreateTokenSection.object_name) as NonterminalToken;
            if (sequenceNameToken != null)
            {
                ObjectName sequenceName = ObjectName.GetObjectName(sequenceNameToken);

                sequence.Name = sequenceName.Name;
                // An unqualified name such as "Orders" gets schema "dbo", while a qualified
                // "sales.Orders" keeps "sales".
                sequence.SchemaName = string.IsNullOrEmpty(sequenceName.SchemaName) ? "dbo" : sequenceName.SchemaName;
            }

            // Collects the option nodes. The foreach below casts each one to NonterminalToken, so
            // any element of another type would throw InvalidCastException.
            List<Token> tokens = root.FindTokens(new[] {(int)CreateSection.sequenceOptions}, new[] {(int)CreateSection.decimal_integer_signed_value});
            bool hasDataType = false;
            // These defaults apply before any option: caching is on and the step is "1". Option
            // nodes overwrite them, and every numeric value is kept as text, not parsed.
            sequence.IsCached = true;
            sequence.Increment = "1";

            if (tokens.Count > 0)
            {
                foreach (NonterminalToken nonTerminal in tokens)
                {
                    Token value;
                    // Each option is identified by its first non-comment keyword. A keyword with
                    // no case here falls through and has no effect.
                    switch (nonTerminal.LeftmostTerminalNonComment.Symbol.Index)
                    {
                        case (int)TokenTerminal.AS:
                            value = nonTerminal.FindTokenNonRecursive((int)CreateTokenSection.data_type);
                            if (value != null)
                            {
                                // Only AS sets hasDataType. Once it is set, the int fallbacks
                                // below are skipped, so unstated bounds and start stay null.
                                sequence.SetSqlType(null, SqlDataType.GetSqlDataType(value, Source));
                                hasDataType = true;
                            }
                            break;
                        case (int)TokenTerminal.START:
                            value = nonTerminal.FindTokenNonRecursive((int)CreateTokenSection.signed_numeric_literal);
                            if (value != null)
                            {
                                // The literal is stored exactly as written, so START WITH -5
                                // stores "-5".
                                sequence.StartValue = value.Text;
                            }
                            break;
                        case (int)TokenTerminal.INCREMENT:
                            value = nonTerminal.FindTokenNonRecursive((int)CreateTokenSection.signed_numeric_literal);
                            if (value != null)
                            {
                                sequence.Increment = value.Text;
                            }
                            break;
                        case (int)TokenTerminal.MINVALUE:
                            value = nonTerminal.FindTokenNonRecursive((int)CreateTokenSection.signed_numeric_literal);
                            if (value != null)
                            {
                                sequence.MinimumValue = value.Text;
                            }
                            break;
                        case (int)TokenTerminal.MAXVALUE:
                            value = nonTerminal.FindTokenNonRecursive((int)CreateTokenSection.signed_numeric_literal);
                            if (value != null)
                            {
                                sequence.MaximumValue = value.Text;
                            }
                            break;
                        case (int)TokenTerminal.CYCLE:
                            sequence.IsCycled = true;
                            break;
                        case (int)TokenTerminal.CACHE:
                            value = nonTerminal.FindTokenNonRecursive((int)CreateTokenSection.unsigned_integer);
                            // CACHE without a number keeps caching on and leaves CacheSize
                            // unchanged. A number that does not parse as an int is dropped.
                            sequence.IsCached = true;
                            if (value != null && int.TryParse(value.Text, out int result))
                            {
                                sequence.CacheSize = result;
                            }
                            break;
                        case (int)TokenTerminal.NO:
                            // Only NO CACHE is acted on at create time, by looking for a CACHE
                            // token directly under the NO option; other NO forms change nothing
                            // here.
                            value = nonTerminal.FindTokenNonRecursive((int)TokenTerminal.CACHE);
                            if (value != null)
                            {
                                sequence.IsCached = false;
                            }
                            break;
                    }
                }
            }
            else
            {
                // This only matters when there are no option nodes and no name node, because a
                // parsed name has already received its "dbo" default above.
                sequence.SchemaName = string.IsNullOrEmpty(sequence.SchemaName) ? "dbo" : sequence.SchemaName;
            }

            // Without a data type the defaults are the int range: minimum -2147483648, maximum
            // 2147483647, start at the minimum (the maximum for a negative step), with the type set
            // to int to match.
            if (!hasDataType)
            {
                if (sequence.MinimumValue == null)
                    sequence.MinimumValue = "-2147483648";
                if (sequence.MaximumValue == null)
                    sequence.MaximumValue = "2147483647";
                if (sequence.StartValue == null)
                    sequence.StartValue = sequence.Increment.StartsWith("-") ? sequence.MaximumValue : sequence.MinimumValue;
                // The type becomes int even when bounds were given explicitly as literals.
                sequence.SetSqlType(null, SqlDataType.GetSqlDataType("int", Source));
            }

            Source.DataObjectsStore.AddDataObject(sequence);
        }

        private void LoadAlterObject(NonterminalToken root)
        {
            // If no name node is found, sequence stays null and the alter ends quietly with no
            // error recorded.
            Sequence sequence = null;

            NonterminalToken sequenceNameToken = root.FindTokenNonRecursive((int)AlterSection.object_name) as NonterminalToken;
            if (sequenceNameToken != null)
            {
                ObjectName sequenceName = ObjectName.GetObjectName(sequenceNameToken);

                // Unlike the create path, no "dbo" default is applied to the schema before the
                // lookup.
                sequence = Source.DataObjectsStore.FindObject(SqlTypes.Sequence, sequenceName.SchemaName, sequenceName.Name) as Sequence;
                if (sequence == null)
                {
                    // The error message is formatted with the type, schema and name of the missing
                    // sequence, and nothing further is applied.
                    Source.DataObjectsStore.SaveError(Properties.Resources.IgnoreAlterObjectWithSchema,
                                                      SqlTypes.Sequence,
                                                      sequenceName.SchemaName,
                                                      sequenceName.Name);
                    return;
                }
            }

            if (sequence != null)
            {
                // Only the options handled by the switch below change the stored sequence. START
                // has no case here.
                List<Token> tokens = root.FindTokens(new[] {(int)AlterSection.sequenceAlterOptions}, new[] {(int)AlterSection.decimal_integer_signed_value});

                foreach (NonterminalToken nonTerminal in tokens)
                {
                    Token value;
                    // Options are dispatched on their first non-comment keyword, the same way as
                    // on create.
                    switch (nonTerminal.LeftmostTerminalNonComment.Symbol.Index)
                    {
                        case (int)TokenTerminal.INCREMENT:
                            value = nonTerminal.FindTokenNonRecursive((int)AlterSection.signed_numeric_literal);
                            if (value != null)
                            {
                                sequence.Increment = value.Text;
                            }
                            break;
                        case (int)TokenTerminal.MINVALUE:
                            value = nonTerminal.FindTokenNonRecursive((int)AlterSection.signed_numeric_literal);
                            if (value != null)
                            {
                                sequence.MinimumValue = value.Text;
                            }
                            break;
                        case (int)TokenTerminal.MAXVALUE:
                            value = nonTerminal.FindTokenNonRecursive((int)AlterSection.signed_numeric_literal);
                            if (value != null)
                            {
                                sequence.MaximumValue = value.Text;
                            }
                            break;
                        case (int)TokenTerminal.CYCLE:
                            sequence.IsCycled = true;
                            break;
                        case (int)TokenTerminal.CACHE:
                            value = nonTerminal.FindTokenNonRecursive((int)CreateTokenSection.unsigned_integer);
                            // As on create, a bare CACHE keeps the previous CacheSize, and an
                            // unparsable size is ignored.
                            sequence.IsCached = true;
                            if (value != null && int.TryParse(value.Text, out int result))
                            {
                                sequence.CacheSize = result;
                            }
                            break;
                        case (int)TokenTerminal.NO:
                            // NO options are told apart by their last non-comment keyword. NO
                            // MINVALUE and NO MAXVALUE clear the bound to null, NO CYCLE turns
                            // cycling off, and NO CACHE turns caching off and sets the size to 0.
                            switch (nonTerminal.RightmostTerminalNonComment.Symbol.Index)
                            {
                                case (int)TokenTerminal.MINVALUE:
                                    sequence.MinimumValue = null;
                                    break;
                                case (int)TokenTerminal.MAXVALUE:
                                    sequence.MaximumValue = null;
                                    break;
                                case (int)TokenTerminal.CYCLE:
                                    sequence.IsCycled = false;
                                    break;
                                case (int)TokenTerminal.CACHE:
                                    sequence.IsCached = false;
                                    sequence.CacheSize = 0;
                                    break;
                            }
                            break;
                    }
                }
            }
        }
    }
}
