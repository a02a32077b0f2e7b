/*
 * Records CREATE SEQUENCE and ALTER SEQUENCE statements as Sequence objects in the metadata store,
 * keeping numeric settings as the literal text from the script. Create starts from defaults
 * (cached, increment "1") and applies each option by its leading keyword. When no AS data type is
 * given, it fills in int bounds, a start value and the int type. Alter finds the existing sequence
 * by schema and name, records an error if it is absent, and applies the listed options to it,
 * including NO forms that clear a setting.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    class SequenceLoader : ObjectLoader
    {
        public SequenceLoader(MetadataSource source) : base(source)
        {

        }

        public override void LoadObject(NonterminalToken root)
        {
            switch (root.Symbol.Index)
            {
                case TokenTypes.CreateSequenceStatement:
                    LoadCreateObject(root);
                    break;
                case TokenTypes.AlterSequenceStatement:
                    LoadAlterObject(root);
                    break;
            }
        }

        private void LoadCreateObject(NonterminalToken root)
        {
            var sequence = new Sequence(this.Source.DataObjectsStore);
            // The Id is allocated before the name is read, so it is consumed even when the name
            // token is missing.
            sequence.Id = GeneratingHelper.GetNextId(SqlTypes.Sequence);

            // The sequence is stored even without a name token. An unqualified name leaves
            // SchemaName untouched here.
            var sequenceNameToken = root.FindTokenNonRecursive(TokenTypes.SchemedDbObject) as NonterminalToken;
            if (sequenceNameToken != null)
            {
                var objectName = ObjectName.GetObjectName(sequenceNameToken);
                sequence.Name = objectName.Name;
                if (!string.IsNullOrEmpty(objectName.SchemaName))
                    sequence.SchemaName = objectName.SchemaName;
            }

            // Option statements are collected from the option list, and each is handled by the
            // first terminal it contains.
            var tokens = root.FindTokens(new[] { TokenTypes.SequenceOptionStatement }, new[] { TokenTypes.SequenceOptionList }, new int[] { });
            var hasDataType = false;
            // These defaults are set before the options run, so explicit INCREMENT or CACHE
            // options overwrite them.
            sequence.IsCached = true;
            sequence.Increment = "1";
            if (tokens.Count > 0)
            {
                foreach (NonterminalToken token in tokens)
                {
                    switch (token.LeftmostTerminalNonComment.Symbol.Index)
                    {
                        case TokenTypes.As:
                            // Setting a data type also sets hasDataType, which skips the int
                            // bounds and start defaults below. In that case, unspecified bounds
                            // and start stay null.
                            var valueToken = token.FindTokenNonRecursive(TokenTypes.Datatype);
                            if (valueToken != null)
                            {
                                sequence.SetSqlType(null, SqlDataType.GetSqlDataType(valueToken, this.Source));
                                hasDataType = true;
                            }
                            break;

                        case TokenTypes.Start:
                            // START, INCREMENT, MINVALUE and MAXVALUE each copy the text of a
                            // Value token. A missing value token leaves the current setting as it
                            // is.
                            valueToken = token.FindTokenNonRecursive(TokenTypes.Value);
                            if (valueToken != null)
                                sequence.StartValue = valueToken.Text;
                            break;

                        case TokenTypes.Increment:
                            valueToken = token.FindTokenNonRecursive(TokenTypes.Value);
                            if (valueToken != null)
                                sequence.Increment = valueToken.Text;
                            break;

                        case TokenTypes.Minvalue:
                            valueToken = token.FindTokenNonRecursive(TokenTypes.Value);
                            if (valueToken != null)
                                sequence.MinimumValue = valueToken.Text;
                            break;

                        case TokenTypes.Maxvalue:
                            valueToken = token.FindTokenNonRecursive(TokenTypes.Value);
                            if (valueToken != null)
                                sequence.MaximumValue = valueToken.Text;
                            break;
                        
                        case TokenTypes.Cycle:
                            sequence.IsCycled = true;
                            break;

                        // CACHE without a readable integer still turns caching on but leaves
                        // CacheSize as it was.
                        case TokenTypes.Cache:
                            valueToken = token.FindTokenNonRecursive(TokenTypes.IntLiteral);
                            sequence.IsCached = true;

                            int cacheSize;
                            if (valueToken != null && int.TryParse(valueToken.Text, out cacheSize))
                                sequence.CacheSize = cacheSize;
                            break;

                        case TokenTypes.No:
                            // In create, a NO option has an effect only when it contains a Cache
                            // token. Other NO forms leave the defaults in place.
                            valueToken = token.FindTokenNonRecursive(TokenTypes.Cache);

                            if (valueToken != null)
                                sequence.IsCached = false;
                            break;
                    }
                }
            }
            else
            {
                // The dbo default applies only when the statement has no options at all. With
                // options and no schema, SchemaName is left as is.
                if (string.IsNullOrEmpty(sequence.SchemaName))
                    sequence.SchemaName = "dbo";
            }

            // Without a data type the sequence is treated as int, and any bound not given gets the
            // int range.
            if (!hasDataType)
            {
                if (sequence.MinimumValue == null)
                    sequence.MinimumValue = "-2147483648";
                if (sequence.MaximumValue == null)
                    sequence.MaximumValue = "2147483647";
                // A missing start takes the bound the increment moves away from. For example,
                // INCREMENT BY -1 alone gives Start 2147483647, while no increment ("1") gives
                // Start -2147483648. Only a leading minus sign in the text is checked.
                if (sequence.StartValue == null)
                    sequence.StartValue = sequence.Increment.StartsWith("-") ? sequence.MaximumValue : sequence.MinimumValue;
                sequence.SetSqlType(null, SqlDataType.GetSqlDataType("int", this.Source));
            }

            // The sequence is added whether or not a name was found.
            this.Source.DataObjectsStore.AddDataObject(sequence);
        }

        private void LoadAlterObject(NonterminalToken root)
        {
            Sequence sequence = null;

            // Without a name token, the method returns further down without saving an error.
            var sequenceNameToken = root.FindTokenNonRecursive(TokenTypes.SchemedDbObject) as NonterminalToken;
            if (sequenceNameToken != null)
            {
                var objectName = ObjectName.GetObjectName(sequenceNameToken);
                sequence = this.Source.DataObjectsStore.FindObject(SqlTypes.Sequence, objectName.SchemaName, objectName.Name) as Sequence;
                if (sequence == null)
                {
                    // An unknown sequence is reported once, and none of the statement's options
                    // are applied.
                    this.Source.DataObjectsStore.SaveError(string.Format("Alter operation ignored for the object ({0}) ‘{1}.{2}’", SqlTypes.Sequence, objectName.SchemaName, objectName.Name));
                    return;
                }
            }

            if (sequence == null)
                return;

            // Alter options are read from their own option list, and only the settings named there
            // change. Defaults are not derived again.
            var tokens = root.FindTokens(new[] { TokenTypes.AlterSequenceOptionStatement }, new[] { TokenTypes.AlterSequenceOptionList }, new int[] { });
            foreach (NonterminalToken token in tokens)
            {
                Token valueToken;
                switch (token.LeftmostTerminalNonComment.Symbol.Index)
                {
                    case TokenTypes.Increment:
                        // Alter takes values from SignedIntLiteral tokens, whereas create reads
                        // Value tokens. A missing literal leaves the setting unchanged.
                        valueToken = token.FindTokenNonRecursive(TokenTypes.SignedIntLiteral);
                        if (valueToken != null)
                            sequence.Increment = valueToken.Text;
                        break;

                    case TokenTypes.Minvalue:
                        valueToken = token.FindTokenNonRecursive(TokenTypes.SignedIntLiteral);
                        if (valueToken != null)
                            sequence.MinimumValue = valueToken.Text;
                        break;

                    case TokenTypes.Maxvalue:
                        valueToken = token.FindTokenNonRecursive(TokenTypes.SignedIntLiteral);
                        if (valueToken != null)
                            sequence.MaximumValue = valueToken.Text;
                        break;

                    case TokenTypes.Cycle:
                        sequence.IsCycled = true;
                        break;

                    case TokenTypes.Cache:
                        valueToken = token.FindTokenNonRecursive(TokenTypes.IntLiteral);
                        // As in create, caching is switched on even when no size can be parsed.
                        sequence.IsCached = true;

                        int cacheSize;
                        if (valueToken != null && int.TryParse(valueToken.Text, out cacheSize))
                            sequence.CacheSize = cacheSize;
                        break;

                    case TokenTypes.No:
                        // For a NO option, the rightmost terminal names the setting. Minvalue and
                        // Maxvalue clear that bound to null, Cycle turns cycling off, and Cache
                        // turns caching off and resets CacheSize to 0.
                        switch (token.RightmostTerminalNonComment.Symbol.Index)
                        {
                            case TokenTypes.Minvalue:
                                sequence.MinimumValue = null;
                                break;

                            case TokenTypes.Maxvalue:
                                sequence.MaximumValue = null;
                                break;

                            case TokenTypes.Cycle:
                                sequence.IsCycled = false;
                                break;

                            case TokenTypes.Cache:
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
