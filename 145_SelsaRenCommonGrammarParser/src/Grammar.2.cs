namespace SelsaRen.Common.GrammarParser
{
    #region Using Directives
    
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.IO.Compression;
    using System.Reflection;
    using System.Text;

    using SelsaRen.Common.GrammarParser.Exceptions;
    using SelsaRen.Common.GrammarParser.Helpers;
    using SelsaRen.Common.GrammarParser.Properties;

    #endregion

    /// <summary>
    /// This class represents an instance of a compiled context free grammar.
    /// </summary>
    public class Grammar
    {
        #region Constants and Fields

        internal const string SINGLE_COMMENT_TOKEN = "--";

        internal const string START_COMMENT_TOKEN = "/*";

        internal const string END_COMMENT_TOKEN = "*/";

        /// <summary>
        /// The s_file header
        /// </summary>
        private static readonly string s_fileHeader = Resources.HEADERGOLDPARSER;

        /// <summary>
        /// These names must match the embedded resources exactly, and the resources are
        /// deflate-compressed.
        /// </summary>
        internal const string COMPILED_GRAMMAR_FILE = "SelsaRen.Common.GrammarParser.Grammars.MsSql.cgt";

        internal const string DFA_TABLE_FILE = "SelsaRen.Common.GrammarParser.Grammars.MsSql.dfa";

        internal const string COMPILED_EXPRESSION_GRAMMAR_FILE = "SelsaRen.Common.GrammarParser.Grammars.Expression.cgt";

        internal const string EXPRESSION_DFA_TABLE_FILE = "SelsaRen.Common.GrammarParser.Grammars.Expression.dfa";
        
        /// <summary>
        /// The grammar
        /// </summary>
        private readonly GrammarType m_grammarType;

        /// <summary>
        /// Timer helper
        /// </summary>
        private readonly TimerHelper m_timerHelper;

        /// <summary>
        /// The default lr state action
        /// </summary>
        private readonly LRStateAction m_defaultLrStateAction = new LRStateAction(null, LRAction.None, 0);
        
        /// <summary>
        /// name
        /// </summary>
        private string m_name;

        /// <summary>
        /// version
        /// </summary>
        private string m_version;

        /// <summary>
        /// author
        /// </summary>
        private string m_author;

        /// <summary>
        /// about
        /// </summary>
        private string m_about;

        /// <summary>
        /// Start symbol index.
        /// </summary>
        private int m_startSymbolIndex;

        /// <summary>
        /// case sensitive
        /// </summary>
        private bool m_caseSensitive;

        /// <summary>
        /// Table of symbols
        /// </summary>
        private Symbol[] m_symbolTable;

        /// <summary>
        /// Table of character sets
        /// </summary>
        private string[] m_charSetTable;

        /// <summary>
        /// Table of character sets represented in a bit sets.
        /// </summary>
        private BitSet[] m_bitSetTable;

        /// <summary>
        /// Table of rules
        /// </summary>
        private Rule[] m_ruleTable;

        /// <summary>
        /// Table of DFA states
        /// </summary>
        private DfaState[] m_dfaStateTable;

        /// <summary>
        /// Table of LALR states
        /// </summary>
        private LRState[] m_lrStateTable;
        
        /// <summary>
        /// DFA initial state index
        /// </summary>
        private int m_dfaInitialStateIndex;

        /// <summary>
        /// DFA initial state
        /// </summary>
        private DfaState m_dfaInitialState;

        /// <summary>
        /// LALR initial state index.
        /// </summary>
        private int m_lrInitialStateIndex;

        /// <summary>
        /// Special symbol with type Error.
        /// </summary>
        private Symbol m_errorSymbol;

        /// <summary>
        /// Special symbol with type End.
        /// </summary>
        private Symbol m_internalEndSymbol;

        private Symbol m_identifierSymbol;

        private Symbol m_commentEndSymbol;

        /// <summary>
        /// Stream of compiled grammar file
        /// </summary>
        private Stream m_grammarStream;

        /// <summary>
        /// entry count
        /// </summary>
        private int m_entryCount;
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Grammar"/> class.
        /// </summary>
        /// <param name="grammarType">Type of the grammar.</param>
        /// <param name="isLoadDfaTable">if set to <c>true</c> [is load DFA table].</param>
        public Grammar(GrammarType grammarType, bool isLoadDfaTable) 
            : this(grammarType, isLoadDfaTable, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Grammar"/> class.
        /// </summary>
        [System.CLSCompliant(false)]
        public Grammar(GrammarType grammarType, bool isLoadDfaTable, IProgressInfo progressInfo)
        {
            m_grammarType = grammarType;

            m_timerHelper = new TimerHelper();
            m_timerHelper.Start();
            // Only these two grammar types have embedded grammars. Any other value leaves the
            // stream null when Load runs.
            switch (grammarType)
            {
                case GrammarType.MS_SQL:
                    m_grammarStream = GetResourceStream(COMPILED_GRAMMAR_FILE);
                    break;
                case GrammarType.Expression:
                    m_grammarStream = GetResourceStream(COMPILED_EXPRESSION_GRAMMAR_FILE);
                    break;
            }

            // Load closes and drops the stream once the tables are built.
            Load();

            if (progressInfo != null)
            {
                // The reported time covers decompression and table loading.
                progressInfo.SetText(string.Format(CultureInfo.InvariantCulture, Resources.GRAMMARLOADED, m_version,
                    m_timerHelper.ElapsedTime));
            }
            if (isLoadDfaTable == false)
            {
                return ;
            }
            
            m_timerHelper.Start();
            if (progressInfo != null)
            {
                progressInfo.SetText(string.Format(CultureInfo.InvariantCulture, Resources.DFATABLEREAD, 
                    m_timerHelper.ElapsedTime));
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the type of the grammar.
        /// </summary>
        /// <value>The type of the grammar.</value>
        public GrammarType GrammarType
        {
            get
            {
                return m_grammarType;
            }
        }
        
        /// <summary>
        /// Gets Name.
        /// </summary>
        public string Name
        {
            get
            {
                return m_name;
            }
        }

        /// <summary>
        /// Gets Version.
        /// </summary>
        public string Version
        {
            get
            {
                return m_version;
            }
        }

        /// <summary>
        /// Gets Author.
        /// </summary>
        public string Author
        {
            get
            {
                return m_author;
            }
        }

        /// <summary>
        /// Gets About.
        /// </summary>
        public string About
        {
            get
            {
                return m_about;
            }
        }

        /// <summary>
        /// Gets StartSymbol.
        /// </summary>
        public Symbol StartSymbol
        {
            get
            {
                // Valid only after Load; the index comes from the Parameters record.
                return m_symbolTable[m_startSymbolIndex];
            }
        }

        /// <summary>
        /// Gets CaseSensitive.
        /// </summary>
        public bool CaseSensitive
        {
            get
            {
                return m_caseSensitive;
            }
        }

        /// <summary>
        /// Gets Error symbol.
        /// </summary>
        public Symbol ErrorSymbol
        {
            get
            {
                return m_errorSymbol;
            }
        }

        /// <summary>
        /// Gets End symbol.
        /// </summary>
        public Symbol EndSymbol
        {
            get
            {
                return m_internalEndSymbol;
            }
        }

        public Symbol IdentifierSymbol
        {
            get
            {
                return m_identifierSymbol;
            }
        }

        public Symbol CommentEndSymbol
        {
            get
            {
                return m_commentEndSymbol;
            }
        }

        public SimpleArray<string> TerminalsNames
        {
            get
            {
                SimpleArray<string> terminals = new SimpleArray<string>();

                // A new list is built on each call. Only terminals whose names start with a letter
                // or '$' are kept, and the names listed below are then removed. A terminal with an
                // empty name would throw here.
                foreach(Symbol s in m_symbolTable)
                {
                    if (s.SymbolType != SymbolType.Terminal) continue;

                    string name = s.Name;
                    if(char.IsLetter(name[0]) || name[0] == '$')
                        terminals.Add(name);
                }

                terminals.Remove("integer_number");
                terminals.Remove("hex_number");
                terminals.Remove("money_number");
                terminals.Remove("real_number");
                terminals.Remove("real_exp_number");
                terminals.Remove("real_exp_2_number");
                terminals.Remove("a_string");
                terminals.Remove("identifier");
                terminals.Remove("variable");
                terminals.Remove("goto_label");
                terminals.Remove("identifier2");

                return terminals;
            }
        }

        /// <summary>
        /// Gets LRInitalState.
        /// </summary>
        public LRState InitialLRState
        {
            get
            {
                return m_lrStateTable[m_lrInitialStateIndex];
            }
        }

        /// <summary>
        /// Gets DfaInitalState.
        /// </summary>
        internal DfaState DfaInitialState
        {
            get
            {
                return m_dfaInitialState;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Gets symbol table.
        /// </summary>
        /// <returns>Symbol table.</returns>
        public Symbol[] GetSymbolTable()
        {
            return m_symbolTable;
        }

        /// <summary>
        /// Gets char set table.
        /// </summary>
        /// <returns>Char set table.</returns>
        public string[] GetCharSetTable()
        {
            return m_charSetTable;
        }

        /// <summary>
        /// Gets rule table.
        /// </summary>
        /// <returns>Rule table.</returns>
        public Rule[] GetRuleTable()
        {
            return m_ruleTable;
        }

        /// <summary>
        /// Gets LALR state table.
        /// </summary>
        /// <returns>LALR state table.</returns>
        public LRState[] GetLrStateTable()
        {
            return m_lrStateTable;
        }
        
        /// <summary>
        /// Gets bit set table.
        /// </summary>
        /// <returns>Bit set table.</returns>
        internal BitSet[] GetBitSetTable()
        {
            return m_bitSetTable;
        }

        /// <summary>
        /// Gets Dfa state table.
        /// </summary>
        /// <returns>Dfa state table.</returns>
        internal DfaState[] GetDfaStateTable()
        {
            return m_dfaStateTable;
        }
        
        private Stream GetResourceStream(string resourceName)
        {
            Assembly assembly = GetType().Assembly;
            MemoryStream memoryStream = null;
            try
            {
                Stream grammarStream = null;
                try
                {
                    // A missing resource yields null, and the DeflateStream constructor then
                    // throws.
                    grammarStream = assembly.GetManifestResourceStream(resourceName);
                    using (Stream inputStream = new DeflateStream(grammarStream, CompressionMode.Decompress))
                    {
                        // The DeflateStream now owns the resource stream and disposes it along
                        // with itself. Clearing the local keeps the finally block from disposing
                        // it again, so that block disposes it only when the DeflateStream was
                        // never created.
                        grammarStream = null;
                        memoryStream = new MemoryStream();
                        byte[] data = new byte[65536];
                        int count;
                        do
                        {
                            count = inputStream.Read(data, 0, data.Length);
                            memoryStream.Write(data, 0, count);
                        } while (count > 0);
                    }
                }
                finally
                {
                    if(grammarStream != null)
                    {
                        grammarStream.Dispose();
                    }
                }
                // Rewound so that Load reads the header from the first byte.
                memoryStream.Seek(0, SeekOrigin.Begin);
            }
            catch (Exception)
            {
                // On failure the partly filled copy is released and the original exception is
                // rethrown. On success the caller owns the returned stream.
                if (memoryStream != null)
                {
                    memoryStream.Dispose();
                }
                throw;
            }
            return memoryStream;
        }

        /// <summary>
        /// Loads the compiled grammar from the grammar stream.
        /// </summary>
        private void Load()
        {
            // The data must start with the expected header, read as a zero-terminated string
            // before any record.
            if (s_fileHeader != ReadString())
            {
                throw new ParserException(Resources.WRONGFILEHEADER);
            }

            // Records are handled in file order. TableCounts must come before any table record,
            // and Symbols must come before Rules, DFA states and LR states, because those look up
            // symbols by index.
            while (m_grammarStream.Position < m_grammarStream.Length)
            {
                RecordType recordType = ReadNextRecord();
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
                        throw new ParserException(Resources.INVALIDRECORDTYPE);
                }
            }

            // Resolved only after all records have been read, so that the DFA table is complete.
            m_dfaInitialState = m_dfaStateTable[m_dfaInitialStateIndex];

            if(m_grammarType == GrammarType.MS_SQL)
            {
                // These are fixed symbol-table indexes that must match the embedded compiled
                // grammars. A rebuilt grammar that reorders its symbols breaks these lookups.
                m_identifierSymbol = m_symbolTable[829];
                m_commentEndSymbol = m_symbolTable[3];
            }
            else
            {
                m_identifierSymbol = m_symbolTable[74];
                m_commentEndSymbol = m_symbolTable[3];
            }

            // From here on the stream is gone, so no further records can be read.
            m_grammarStream.Close();
            m_grammarStream = null;
            // Each character-set string becomes a bit set keyed by character code, which gives
            // constant-time membership tests in DfaState.GetNextIndex. For example, the set "az"
            // sets bits 97 and 122, and bit 122 grows the set to 16 bytes.
            m_bitSetTable = new BitSet[m_charSetTable.Length];
            for (int i = 0; i < m_charSetTable.Length; i++)
            {
                BitSet bit = new BitSet();
                string charSet = m_charSetTable[i];
                for (int j = 0; j < charSet.Length; j++)
                {
                    char c = charSet[j];
                    bit.SetBit(c);
                }
                m_bitSetTable[i] = bit;
            }
        }

        /// <summary>
        /// Reads the next record.
        /// </summary>
        /// <returns>Record type.</returns>
        private RecordType ReadNextRecord()
        {
            // Every record starts with the byte 'M', followed by a 16-bit entry count and then a
            // byte entry giving the record type. That type entry itself counts against
            // m_entryCount.
            char c = (char)m_grammarStream.ReadByte();
            if (c != 'M')
            {
                throw new ParserException(Resources.INVALIDRECORDHEADER);
            }

            m_entryCount = ReadInt16();
            return (RecordType)ReadByteEntry();
        }

        /// <summary>
        /// Reads the header.
        /// </summary>
        private void ReadHeader()
        {
            // The field order is fixed by the file format, and each read consumes one entry.
            m_name = ReadStringEntry();
            m_version = ReadStringEntry();
            m_author = ReadStringEntry();
            m_about = ReadStringEntry();
            m_caseSensitive = ReadBooleanEntry();
            m_startSymbolIndex = ReadInt16Entry();
        }

        /// <summary>
        /// Reads the table counts.
        /// </summary>
        private void ReadTableCounts()
        {
            // The tables are sized here, and later records index into them; an index at or past a
            // count throws.
            m_symbolTable = new Symbol[ReadInt16Entry()];
            m_charSetTable = new string[ReadInt16Entry()];
            m_ruleTable = new Rule[ReadInt16Entry()];
            m_dfaStateTable = new DfaState[ReadInt16Entry()];
            m_lrStateTable = new LRState[ReadInt16Entry()];
        }

        /// <summary>
        /// Reads the initial states.
        /// </summary>
        private void ReadInitialStates()
        {
            m_dfaInitialStateIndex = ReadInt16Entry();
            m_lrInitialStateIndex = ReadInt16Entry();
        }

        /// <summary>
        /// Reads the symbols.
        /// </summary>
        private void ReadSymbols()
        {
            // Error and End symbols are kept for quick access. If several exist, the last one read
            // wins.
            int index = ReadInt16Entry();
            string name = ReadStringEntry();
            SymbolType type = (SymbolType)ReadInt16Entry();
            Symbol symbol = new Symbol(index, name, type);
            switch (type)
            {
                case SymbolType.Error:
                    m_errorSymbol = symbol;
                    break;
                case SymbolType.End:
                    m_internalEndSymbol = symbol;
                    break;
            }

            m_symbolTable[index] = symbol;
        }

        /// <summary>
        /// Reads the char sets.
        /// </summary>
        private void ReadCharSets()
        {
            int index = ReadInt16Entry();
            string set = ReadStringEntry();
            m_charSetTable[index] = set;
        }

        /// <summary>
        /// Reads the rules.
        /// </summary>
        private void ReadRules()
        {
            int ruleIndex = ReadInt16Entry();
            Symbol ntSymbol = m_symbolTable[ReadInt16Entry()];
            // After the index, the head symbol and this empty entry, every remaining entry is one
            // right-hand-side symbol. No remaining entries means an empty rule.
            ReadEmptyEntry();
            Symbol[] list = new Symbol[m_entryCount];
            for (int i = 0; i < list.Length; i++)
            {
                list[i] = m_symbolTable[ReadInt16Entry()];
            }

            Rule rule = new Rule(ruleIndex, ntSymbol, list);
            m_ruleTable[ruleIndex] = rule;
        }

        /// <summary>
        /// Reads the dfa states.
        /// </summary>
        private void ReadDfaStates()
        {
            int index = ReadInt16Entry();
            Symbol expectedSymbol = null;
            bool isAccept = ReadBooleanEntry();
            // A non-accepting state still carries an integer entry, which is read and discarded.
            if (isAccept)
            {
                expectedSymbol = m_symbolTable[ReadInt16Entry()];
            }
            else
            {
                ReadInt16Entry();
            }

            ReadEmptyEntry();
            // The remaining entries come in triples of character set, target and empty. For
            // example, 6 remaining entries give 2 edges.
            DfaEdge[] edges = new DfaEdge[m_entryCount / 3];
            for (int i = 0; i < edges.Length; i++)
            {
                // Array elements are variables, so setting properties on edges[i] changes the
                // stored struct, not a copy.
                edges[i].CharSetIndex = ReadInt16Entry();
                edges[i].TargetIndex = ReadInt16Entry();
                ReadEmptyEntry();
            }

            DfaState state = new DfaState(expectedSymbol, edges, this);
            m_dfaStateTable[index] = state;
        }

        /// <summary>
        /// Reads the LALR states.
        /// </summary>
        private void ReadLRStates()
        {
            int index = ReadInt16Entry();
            ReadEmptyEntry();
            // One slot per symbol, indexed by symbol index. Slots left at zero point to entry 0.
            short[] vector = new short[m_symbolTable.Length];
            List<LRStateAction> list = new List<LRStateAction>();
            // Entry 0 is one default None action shared by every state. Changing its Action would
            // change every state's lookup for symbols that have no action.
            list.Add(m_defaultLrStateAction);
            // The remaining entries come in groups of symbol, action, value and empty. For
            // example, 8 remaining entries give 2 actions.
            int recordCount = m_entryCount / 4;
            
            for (int i = 0; i < recordCount; i++)
            {
                Symbol symbol = m_symbolTable[ReadInt16Entry()];
                LRAction action = (LRAction)ReadInt16Entry();
                int value = ReadInt16Entry();
                ReadEmptyEntry();
                LRStateAction stateAction = new LRStateAction(symbol, action, value);
                list.Add(stateAction);
                // Points the symbol's slot at the action just added, which sits at index 1 or
                // higher. A symbol listed twice keeps its last action.
                vector[symbol.Index] = (short)(list.Count - 1);
            }

            LRState state = new LRState(vector, list, index);
            m_lrStateTable[index] = state;
        }

        /// <summary>
        /// Reads the empty entry.
        /// </summary>
        private void ReadEmptyEntry()
        {
            if (ReadEntryType() != EntryType.Empty)
            {
                throw new ParserException(Resources.EMPTYENTRYEXPECTED);
            }

            // Every entry read lowers the count, which lets ReadEntryType refuse reads past the
            // record.
            --m_entryCount;
        }

        /// <summary>
        /// Reads the string entry.
        /// </summary>
        /// <returns>String.</returns>
        private string ReadStringEntry()
        {
            if (ReadEntryType() != EntryType.String)
            {
                throw new ParserException(Resources.STRINGENTRYEXPECTED);
            }

            --m_entryCount;
            return ReadString();
        }

        /// <summary>
        /// Reads the int16 entry.
        /// </summary>
        /// <returns>Int16.</returns>
        private int ReadInt16Entry()
        {
            if (ReadEntryType() != EntryType.Integer)
            {
                throw new ParserException(Resources.INTEGERENTRYEXPECTED);
            }

            --m_entryCount;
            return ReadInt16();
        }

        /// <summary>
        /// Reads the byte entry.
        /// </summary>
        /// <returns>Byte.</returns>
        private byte ReadByteEntry()
        {
            if (ReadEntryType() != EntryType.Byte)
            {
                throw new ParserException(Resources.BYTEENTRYEXPECTED);
            }

            --m_entryCount;
            return (byte)m_grammarStream.ReadByte();
        }

        /// <summary>
        /// Reads the boolean entry.
        /// </summary>
        /// <returns>Boolean value.</returns>
        private bool ReadBooleanEntry()
        {
            if (ReadEntryType() != EntryType.Boolean)
            {
                throw new ParserException(Resources.BOOLEANENTRYEXPECTED);
            }

            --m_entryCount;
            return ReadBoolean();
        }

        /// <summary>
        /// Reads the type of the entry.
        /// </summary>
        /// <returns>Entry type.</returns>
        private EntryType ReadEntryType()
        {
            // Stops reads past the record's declared entry count.
            if (m_entryCount == 0)
            {
                throw new ParserException(Resources.NOENTRYTOREAD);
            }

            return (EntryType)m_grammarStream.ReadByte();
        }

        /// <summary>
        /// Reads the string.
        /// </summary>
        /// <returns>String.</returns>
        private string ReadString()
        {
            StringBuilder builder = new StringBuilder(1024);
            // Strings are 16-bit little-endian code units ending in a zero unit. The terminator is
            // consumed but not returned.
            char val = (char)ReadInt16();
            while (val != 0)
            {
                builder.Append(val);
                val = (char)ReadInt16();
            }

            return builder.ToString();
        }

        /// <summary>
        /// Reads the int16.
        /// </summary>
        /// <returns>Int16.</returns>
        private int ReadInt16()
        {
            int result = m_grammarStream.ReadByte();
            // Little-endian: bytes 0x34 then 0x12 give 0x1234, which is 4660. Results range from 0
            // to 65535 and carry no sign.
            return (m_grammarStream.ReadByte() * 256) + result;
        }

        /// <summary>
        /// Reads the boolean.
        /// </summary>
        /// <returns>
        /// Boolean value.
        /// </returns>
        private bool ReadBoolean()
        {
            // Only the byte value 1 means true.
            return m_grammarStream.ReadByte() == 1;
        }
        #endregion

        #region Nested type: EntryType

        /// <summary>
        /// Entry type.
        /// </summary>
        private enum EntryType
        {
            /// <summary>
            /// No type
            /// </summary>
            None = 0,

            /// <summary>
            /// Empty
            /// </summary>
            Empty = 'E',

            /// <summary>
            /// Int16
            /// </summary>
            Integer = 'I',

            /// <summary>
            /// String_Code
            /// </summary>
            String = 'S',

            /// <summary>
            /// Boolean
            /// </summary>
            Boolean = 'B',

            /// <summary>
            /// Byte
            /// </summary>
            Byte = 'b',
        }
        #endregion

        #region Nested type: RecordType

        /// <summary>
        /// Record type.
        /// </summary>
        private enum RecordType
        {
            /// <summary>
            /// No type
            /// </summary>
            None = 0,

            /// <summary>
            /// Parameters
            /// </summary>
            Parameters = 'P',

            /// <summary>
            /// Table counts
            /// </summary>
            TableCounts = 'T',

            /// <summary>
            /// Initial states
            /// </summary>
            Initial = 'I',

            /// <summary>
            /// Symbol table
            /// </summary>
            Symbols = 'S',

            /// <summary>
            /// Character set table
            /// </summary>
            CharSets = 'C',

            /// <summary>
            /// Rule table
            /// </summary>
            Rules = 'R',

            /// <summary>
            /// DFA table
            /// </summary>
            DfaStates = 'D',

            /// <summary>
            /// LALR table
            /// </summary>
            LRStates = 'L',
        }
        #endregion
    }
}
