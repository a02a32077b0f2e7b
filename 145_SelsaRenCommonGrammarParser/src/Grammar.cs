using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Globalization;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Exceptions;

namespace SelsaRen.Common.GrammarParser
{
    /// <summary>
    ///     Implementation of the GOLD Parser Builder version 4, grammar format 5.
    /// </summary>
    public class Grammar
    {
        /// <summary>
        /// Manifest resource names. They must match the embedded files exactly, namespace prefix
        /// included, or GetManifestResourceStream returns null.
        /// </summary>
        internal const string COMPILED_EXPRESSION_GRAMMAR_FILE = "SelsaRen.Common.GrammarParser.Grammars.Expression.cgt";
        internal const string COMPILED_GRAMMAR_FILE = "SelsaRen.Common.GrammarParser.Grammars.MsSql.cgt";
        internal const string END_COMMENT_TOKEN = "*/";
        internal const string SINGLE_COMMENT_TOKEN = "--";
        internal const string START_COMMENT_TOKEN = "/*";
        private static readonly string s_fileHeader = Properties.Resources.HEADERGOLDPARSER;
        /// <summary>
        /// A single action shared by every state. It sits at slot 0 of each state's action list and
        /// answers symbols that have no action there.
        /// </summary>
        private readonly LRStateAction m_defaultLrStateAction = new LRStateAction(null, LRAction.None, 0);
        private readonly TimerHelper m_timerHelper;
        private BitSet[] m_bitSetTable;
        private string[] m_charSetTable;
        private int m_dfaInitialStateIndex;
        private DfaState[] m_dfaStateTable;
        private int m_entryCount;
        private Stream m_grammarStream;
        private int m_lrInitialStateIndex;
        private LRState[] m_lrStateTable;
        private Rule[] m_ruleTable;
        private int m_startSymbolIndex;
        private Symbol[] m_symbolTable;

        /// <summary>
        /// Initializes a new instance of the <see cref="Grammar"/> class.
        /// </summary>
        /// <param name="grammarType">The type of grammar to use.</param>
        /// <param name="isLoadDfaTable">if set to <c>true</c> [is load DFA table].</param>
        public Grammar(GrammarType grammarType, bool isLoadDfaTable)
            : this(grammarType, isLoadDfaTable, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Grammar"/> class.
        /// </summary>
        /// <param name="isLoadDfaTable">if set to <c>true</c> [is load DFA table].</param>
        /// <param name="progressInfo">IProgressInfo object.</param>
        [CLSCompliant(false)]
        [SuppressMessage("Microsoft.Design",
            "CA1062:Validate arguments of public methods", MessageId = "2")]
        public Grammar(GrammarType grammarType, bool isLoadDfaTable, IProgressInfo progressInfo)
        {
            // The whole grammar is read before the constructor returns, so a malformed resource
            // throws ParserException from here.
            this.GrammarType = grammarType;
            m_timerHelper = new TimerHelper();
            m_timerHelper.Start();
            // Any other GrammarType leaves m_grammarStream null, and Load then fails on its first
            // read.
            switch (this.GrammarType)
            {
                case GrammarType.MS_SQL:
                    {
                        m_grammarStream = GetResourceStream(COMPILED_GRAMMAR_FILE);
                        break;
                    }
                case GrammarType.Expression:
                    {
                        m_grammarStream = GetResourceStream(COMPILED_EXPRESSION_GRAMMAR_FILE);
                        break;
                    }
            }
            Load();
            if (progressInfo != null)
            {
                progressInfo.SetText(
                        String.Format(
                                    CultureInfo.InvariantCulture,
                                    Properties.Resources.GRAMMARLOADED,
                                    this.Version,
                                    m_timerHelper.ElapsedTime));
            }

            if (!isLoadDfaTable)
                return;

            m_timerHelper.Start();
            if (progressInfo != null)
            {
                progressInfo.SetText(
                        String.Format(
                                CultureInfo.InvariantCulture,
                                Properties.Resources.DFATABLEREAD,
                                m_timerHelper.ElapsedTime));
            }
        }

        /// <summary>
        ///     Gets or sets the About string for the grammar.
        /// </summary>
        public string About { get; private set; }

        /// <summary>
        ///     Gets or sets the Author string for the grammar.
        /// </summary>
        public string Author { get; private set; }

        /// <summary>
        ///     Gets or sets a value indicating whether the grammar is
        ///     case-sensitive.
        /// </summary>
        public bool CaseSensitive { get; private set; }

        public Symbol CommentEndSymbol { get; private set; }

        internal DfaState DfaInitialState { get; private set; }

        /// <summary>
        ///     Gets the end symbol used when parsing strings.
        /// </summary>
        public Symbol EndSymbol { get; private set; }

        /// <summary>
        ///     Gets the error symbol used when parsing strings.
        /// </summary>
        public Symbol ErrorSymbol { get; private set; }

        /// <summary>
        /// Gets the grammar type.
        /// </summary>
        /// <value>The grammar type.</value>
        public GrammarType GrammarType { get; private set; }

        public Symbol IdentifierSymbol { get; private set; }

        /// <summary>
        ///     Gets the initial LR parser state.
        /// </summary>
        public LRState InitialLRState
        {
            get
            {
                return m_lrStateTable[m_lrInitialStateIndex];
            }
        }

        /// <summary>
        ///     Gets or sets the Name string for the grammar.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        ///     Gets the start symbol.
        /// </summary>
        public Symbol StartSymbol
        {
            get
            {
                return m_symbolTable[m_startSymbolIndex];
            }
        }

        /// <summary>
        /// Keeps only terminals whose name starts with a letter or '$', which drops punctuation.
        /// The token classes removed below are then taken out by name. A terminal with an empty
        /// name would throw on symbolName[0].
        /// </summary>
        public SimpleArray<string> TerminalsNames
        {
            get
            {
                var result = new SimpleArray<string>();
                foreach (Symbol symbol in m_symbolTable)
                {
                    if (symbol.SymbolType != SymbolType.Terminal)
                        continue;

                    string symbolName = symbol.Name;

                    if (Char.IsLetter(symbolName[0]) || symbolName[0] == '$')
                        result.Add(symbolName);
                }

                // Removal matches names, so if a terminal is renamed in the grammar file, this
                // list must be updated too or the old entry stays in the result.
                result.Remove("integer_number");
                result.Remove("hex_number");
                result.Remove("money_number");
                result.Remove("real_number");
                result.Remove("real_exp_number");
                result.Remove("real_exp_2_number");
                result.Remove("a_string");
                result.Remove("identifier");
                result.Remove("variable");
                result.Remove("goto_label");
                result.Remove("identifier2");

                return result;
            }
        }

        /// <summary>
        /// Gets or sets the version string for the grammar.
        /// </summary>
        public string Version { get; private set; }

        /// <summary>
        /// These getters return the live arrays, not copies. Writing to an element changes the
        /// loaded grammar for every user of it.
        /// </summary>
        public string[] GetCharSetTable()
        {
            return m_charSetTable;
        }

        public LRState[] GetLrStateTable()
        {
            return m_lrStateTable;
        }

        public Rule[] GetRuleTable()
        {
            return m_ruleTable;
        }

        public Symbol[] GetSymbolTable()
        {
            return m_symbolTable;
        }

        internal BitSet[] GetBitSetTable()
        {
            return m_bitSetTable;
        }

        internal DfaState[] GetDfaStateTable()
        {
            return m_dfaStateTable;
        }

        /// <summary>
        /// The resources are stored deflate-compressed. They are fully inflated into memory because
        /// Load reads Position and Length, and DeflateStream does not support either.
        /// </summary>
        private Stream GetResourceStream(string resourceName)
        {
            Assembly executingAssembly = GetType().Assembly;
            // Get the resource stream from the executing assembly
            // Open the resource decompression stream
            // Create a memory stream for the resource file
            MemoryStream memoryStream = null;
            try
            {
                Stream resourceStream = null;
                try
                {
                    // A missing resource returns null here, and the DeflateStream constructor then
                    // throws ArgumentNullException.
                    resourceStream = executingAssembly.GetManifestResourceStream(resourceName);
                    using (Stream decompressionStream = new DeflateStream(resourceStream, CompressionMode.Decompress))
                    {
                        // The deflate stream now owns the resource stream and disposes it. Nulling
                        // the local keeps the finally block from disposing it a second time, so
                        // that block acts only on a failure before this line.
                        resourceStream = null;
                        memoryStream = new MemoryStream();
                        // Read the uncompressed resources into the memory stream
                        const int CHUNK = 65536;
                        int length;
                        byte[] dataBuffer = new byte[CHUNK];
                        // The loop stops after a read returns zero, and that last pass writes zero
                        // bytes.
                        do
                        {
                            length = decompressionStream.Read(dataBuffer, 0, CHUNK);
                            memoryStream.Write(dataBuffer, 0, length);
                        } while (length > 0);
                    }
                }
                finally
                {
                    if (resourceStream != null)
                        resourceStream.Dispose();
                }
                // Rewind so that Load starts from the file header.
                memoryStream.Seek(0, SeekOrigin.Begin);
            }
            catch (Exception)
            {
                // On failure the partly filled stream is disposed before rethrowing. On success
                // the caller owns the stream, and Load closes it.
                if (memoryStream != null)
                    memoryStream.Dispose();
                throw;
            }

            // Send the memory stream to the parser
            return memoryStream;
        }

        /// <summary>
        /// Loads this instance.
        /// </summary>
        private void Load()
        {
            // The beginning of the compiled grammar file should start with
            // the header.
            if (Grammar.s_fileHeader != ReadString())
            {
                throw new ParserException(
                        Properties.Resources.WRONGFILEHEADER);
            }

            // Now we loop through each bit of record data.
            while (m_grammarStream.Position < m_grammarStream.Length)
            {
                // Determine the type of record
                RecordType recordType = ReadNextRecord();
                // Records are dispatched in whatever order they appear. TableCounts must come
                // before any record that fills a table, and Symbols before Rules, DfaStates and
                // LRStates, because those records look symbols up by index.
                switch (recordType)
                {
                    case RecordType.Parameters:
                        ReadHeader();
                        break;
                    case RecordType.TableCounts:
                        ReadTableCounts();
                        break;
                    case RecordType.Initial:
                        ReadInitialStates();
                        break;
                    case RecordType.Symbols:
                        ReadSymbols();
                        break;
                    case RecordType.CharSets:
                        ReadCharSets();
                        break;
                    case RecordType.Rules:
                        ReadRules();
                        break;
                    case RecordType.DfaStates:
                        ReadDfaStates();
                        break;
                    case RecordType.LRStates:
                        ReadLRStates();
                        break;
                    default:
                        throw new ParserException(
                                Properties.Resources.INVALIDRECORDTYPE);
                }
            }
            // Needs both the Initial and the DfaStates records; without them this line throws.
            DfaInitialState = m_dfaStateTable[m_dfaInitialStateIndex];
            if (this.GrammarType == GrammarType.MS_SQL)
            {
                // Identifier and comment-end symbols are taken from fixed positions in the symbol
                // table. These indexes must be kept in step with the embedded grammar files.
                IdentifierSymbol = m_symbolTable[829];
                CommentEndSymbol = m_symbolTable[3];
            }
            else
            {
                IdentifierSymbol = m_symbolTable[74];
                CommentEndSymbol = m_symbolTable[3];
            }

            // After every record is read, the stream is closed and released. Only the tables are
            // kept.
            m_grammarStream.Close();
            m_grammarStream = null;

            // Cache BitSets to increase performance
            m_bitSetTable = new BitSet[m_charSetTable.Length];
            // Each character's code becomes a bit, so a set containing 'A' sets bit 65.
            // DfaState.GetNextIndex can then test membership with one lookup instead of scanning
            // the string.
            for (int i = 0; i < m_charSetTable.Length; i++)
            {
                var bitSet = new BitSet();
                string charSet = m_charSetTable[i];

                for (int j = 0; j < charSet.Length; j++)
                {
                    char symbol = charSet[j];
                    bitSet.SetBit(symbol);
                }
                m_bitSetTable[i] = bitSet;
            }
        }

        private bool ReadBoolean()
        {
            // Any byte other than 1 reads as false, including the -1 returned at end of stream.
            return m_grammarStream.ReadByte() == 1;
        }

        private bool ReadBooleanEntry()
        {
            if (ReadEntryType() != EntryType.Boolean)
            {
                throw new ParserException(
                        Properties.Resources.BOOLEANENTRYEXPECTED);
            }
            // Each typed read decrements m_entryCount. After the fixed fields of a record, the
            // count that remains tells how many repeating entries follow.
            m_entryCount--;
            return ReadBoolean();
        }

        private byte ReadByteEntry()
        {
            if (ReadEntryType() != EntryType.Byte)
            {
                throw new ParserException(Properties.Resources.BYTEENTRYEXPECTED);
            }
            m_entryCount--;
            return (byte)m_grammarStream.ReadByte();
        }

        private void ReadCharSets()
        {
            // The index comes first and picks the slot, so character sets can arrive in any order.
            m_charSetTable[ReadInt16Entry()] = ReadStringEntry();
        }

        private void ReadDfaStates()
        {
            int stateIndex = ReadInt16Entry();
            Symbol acceptSymbol = null;
            if (ReadBooleanEntry())
            {
                acceptSymbol = m_symbolTable[ReadInt16Entry()];
            }
            else
            {
                // The accept-symbol entry is present even when the flag is false. It is read and
                // discarded to keep the entry sequence aligned.
                ReadInt16Entry();
            }
            ReadEmptyEntry();
            // Each edge takes three entries (set index, target index, empty), so 9 remaining
            // entries give 3 edges.
            DfaEdge[] edges = new DfaEdge[m_entryCount / 3];
            for (int i = 0; i < edges.Length; i++)
            {
                edges[i].CharSetIndex = ReadInt16Entry();
                edges[i].TargetIndex = ReadInt16Entry();
                ReadEmptyEntry();
            }
            var dfaState = new DfaState(acceptSymbol, edges, this);
            m_dfaStateTable[stateIndex] = dfaState;
        }

        private void ReadEmptyEntry()
        {
            if (ReadEntryType() != EntryType.Empty)
            {
                throw new ParserException(
                        Properties.Resources.EMPTYENTRYEXPECTED);
            }
            m_entryCount--;
        }

        private EntryType ReadEntryType()
        {
            // Reading past the declared entry count throws instead of running on into the next
            // record.
            if (m_entryCount == 0)
            {
                throw new ParserException(
                        Properties.Resources.NOENTRYTOREAD);
            }
            return (EntryType)m_grammarStream.ReadByte();
        }

        private void ReadHeader()
        {
            Name = ReadStringEntry();
            Version = ReadStringEntry();
            Author = ReadStringEntry();
            About = ReadStringEntry();
            CaseSensitive = ReadBooleanEntry();
            m_startSymbolIndex = ReadInt16Entry();
        }

        private void ReadInitialStates()
        {
            m_dfaInitialStateIndex = ReadInt16Entry();
            m_lrInitialStateIndex = ReadInt16Entry();
        }

        private int ReadInt16()
        {
            int byte1 = m_grammarStream.ReadByte();
            int byte2 = m_grammarStream.ReadByte();
            // Unsigned, low byte first: bytes 0x34 then 0x12 give 0x1234 = 4660. The range is 0 to
            // 65535.
            return (byte2 * 256 + byte1);
        }

        private int ReadInt16Entry()
        {
            if (ReadEntryType() != EntryType.Integer)
            {
                throw new ParserException(Properties.Resources.INTEGERENTRYEXPECTED);
            }
            m_entryCount--;
            return ReadInt16();
        }

        private void ReadLRStates()
        {
            int stateIndex = ReadInt16Entry();
            ReadEmptyEntry();
            // One slot per symbol. Slots for symbols with no action in this state stay 0 and so
            // point at the shared default action.
            short[] transVector = new short[m_symbolTable.Length];
            var lrStateActions = new System.Collections.Generic.List<LRStateAction>
                                         {
                                                 m_defaultLrStateAction
                                         };
            // Each action takes four entries (symbol, action, value, empty), so 12 remaining
            // entries give 3 actions.
            int actionsPerState = m_entryCount / 4;
            for (int j = 0; j < actionsPerState; j++)
            {
                Symbol symbol = m_symbolTable[ReadInt16Entry()];
                var action = (LRAction) ReadInt16Entry();
                int value = ReadInt16Entry();
                ReadEmptyEntry();
                var lrStateAction = new LRStateAction(symbol, action, value);
                lrStateActions.Add(lrStateAction);

                // Stores the list position of the action just added. The n-th action (counting
                // from zero) lands at n+1 because slot 0 holds the default. If a symbol repeats,
                // its later action replaces the earlier one in the vector.
                transVector[symbol.Index] = (short)(lrStateActions.Count - 1);
            }
            var lrState = new LRState(transVector, lrStateActions, stateIndex);
            m_lrStateTable[stateIndex] = lrState;
        }

        private RecordType ReadNextRecord()
        {
            // Every record starts with the marker byte 0x4D, then a two-byte entry count, then a
            // byte entry that gives the record type.
            if ((UInt16)m_grammarStream.ReadByte() != 0x4D)
            {
                throw new ParserException(
                        Properties.Resources.INVALIDRECORDHEADER);
            }
            // The count includes the record-type entry, and ReadByteEntry consumes that entry
            // next.
            m_entryCount = ReadInt16();
            return (RecordType)ReadByteEntry();
        }

        private void ReadRules()
        {
            int ruleIndex = ReadInt16Entry();
            Symbol nonterminal = m_symbolTable[ReadInt16Entry()];
            ReadEmptyEntry();
            // After the index, the nonterminal and the empty entry, every remaining entry is one
            // symbol of the rule body. Zero remaining entries give an empty rule.
            var rule = new Symbol[m_entryCount];
            for (int i = 0; i < rule.Length; i++)
            {
                rule[i] = m_symbolTable[ReadInt16Entry()];
            }
            var ruleObject = new Rule(ruleIndex, nonterminal, rule);
            m_ruleTable[ruleIndex] = ruleObject;
        }

        private string ReadString()
        {
            var builder = new StringBuilder(1024);
            // Two bytes per character, low byte first, ending at a zero character. A zero as the
            // first character gives an empty string.
            var character = (char)ReadInt16();
            while (character != '\x0000')
            {
                builder.Append(character);
                character = (char)ReadInt16();
            }

            return builder.ToString();
        }

        private string ReadStringEntry()
        {
            if (ReadEntryType() != EntryType.String)
            {
                throw new ParserException(Properties.Resources.STRINGENTRYEXPECTED);
            }
            m_entryCount--;
            return ReadString();
        }

        private void ReadSymbols()
        {
            int index = ReadInt16Entry();
            string name = ReadStringEntry();
            var type = (SymbolType)ReadInt16Entry();
            var symbol = new Symbol(index, name, type);
            // Only the End and Error symbols are remembered. A later symbol of the same type
            // replaces an earlier one.
            switch (type)
            {
                case SymbolType.End:
                    EndSymbol = symbol;
                    break;
                case SymbolType.Error:
                    ErrorSymbol = symbol;
                    break;
            }
            m_symbolTable[index] = symbol;
        }

        private void ReadTableCounts()
        {
            // The five counts come in this fixed order. Each table is allocated at exactly that
            // size, so every index in a later record must be below it.
            m_symbolTable = new Symbol[ReadInt16Entry()];
            m_charSetTable = new string[ReadInt16Entry()];
            m_ruleTable = new Rule[ReadInt16Entry()];
            m_dfaStateTable = new DfaState[ReadInt16Entry()];
            m_lrStateTable = new LRState[ReadInt16Entry()];
        }

        /// <summary>
        /// Types of entries in the CGT file.
        /// </summary>
        private enum EntryType
        {
            /// <summary>
            /// None is 0 and never matches an expected entry type, so a zero byte makes every typed
            /// read throw.
            /// </summary>
            None,
            /// <summary>
            /// Empty entry.
            /// </summary>
            Empty = 'E',
            /// <summary>
            /// Integer. Two bytes, low byte first.
            /// </summary>
            Integer = 'I',
            /// <summary>
            /// String - two bytes per character, terminated with a character having a value of 0.
            /// </summary>
            String = 'S',
            /// <summary>
            /// Boolean.
            /// </summary>
            Boolean = 'B',
            /// <summary>
            /// Byte.
            /// </summary>
            Byte = 'b'
        }

        #pragma warning disable 658

        /// <summary>
        ///     Different types of records in the CGT file.
        /// </summary>
        private enum RecordType
        {
            /// <summary>
            /// No record.
            /// </summary>
            None,
            /// <summary>
            /// The grammar parameters: name, version, author, about, case sensitivity
            /// and the index of the start symbol.
            /// </summary>
            Parameters = 'P',
            /// <summary>
            /// The Table Count record. This record consists of five integer values.
            /// </summary>
            TableCounts = 'T',
            /// <summary>
            /// This is a group of two integer entries. The first entry is the index to the
            /// DFA start state. The second integer is the index to the LALR start state.
            /// </summary>
            Initial = 'I',
            /// <summary>
            /// This is a list of symbols used in the grammar. The first entry is the index
            /// of the symbol. The second entry is the name of the symbol, the third entry
            /// is an integer indicating the symbol type.
            /// </summary>
            Symbols = 'S',
            /// <summary>
            /// This is a group of character sets sorted by index. The first entry is the
            /// index, and the second entry is the string making up the character set.
            /// </summary>
            CharSets = 'C',
            /// <summary>
            /// This record is used to record the production rules from the grammar. The
            /// first entry is the rule index. The second entry is the nonterminal
            /// reduced to by the rule. The rest of the entries are the symbol indices of
            /// those symbols found in the rule.
            /// </summary>
            Rules = 'R',
            /// <summary>
            /// This record is used to store DFA states. The first entry is the Index of
            /// the state. The second entry is a Boolean indicating whether the state is
            /// accepting a symbol. The third entry is the index of the symbol accepted. If
            /// the second Boolean entry is false, then the third entry is not used.
            /// </summary>
            DfaStates = 'D',
            /// <summary>
            /// This record is used to store the LALR states for the grammar.
            /// </summary>
            LRStates = 'L'
        }
    }
}
