/*
 * Reads a SQL data script and exposes each INSERT statement in it as one IDataReader record. The
 * constructor or Open opens the file and builds a state machine. InitReader fixes the encoding,
 * may count records with a second machine, and then rewinds. Each Read feeds tags to the machine
 * until an INSERT is accepted. The StateChanged handler stacks name parts and collects column and
 * value text; when a VALUES row closes, it resolves the table through IScripting and converts each
 * value into CurrentRecord. UPDATETEXT or UPDATE .WRITE statements that follow add BLOB chunk
 * files to that record, so Read parses on until just before the next INSERT.
 */
using SelsaRen.Common.DataScriptLoader.Parser;
using SelsaRen.Common.ScriptData.Parser;
using SelsaRen.Common.Scripting;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.DataScriptLoader
{
    /// <summary>
    /// Only the members that read the current record are implemented. Depth, GetSchemaTable,
    /// NextResult, GetData and RecordsAffected throw NotSupportedException, so code that relies on
    /// those IDataReader members cannot use this reader. The typed getters go through GetValue,
    /// which returns chunk data when the column has chunk files. The two indexers, GetString and
    /// IsDBNull read the column's Value directly.
    /// </summary>
    public class DataScriptReader : IDataReader
    {
        /// <summary>
        /// ReadNextPage keeps reading whole lines until the summed character count of the page
        /// reaches this value. Line break characters are not counted because ReadLine drops them.
        /// For example, lines of 100 characters give pages of six lines, since 500 is still below
        /// 512. A single very long line makes a one-line page of any length.
        /// </summary>
        public const int BUFFER_SIZE = 512;

        /// <summary>
        /// Opened by the constructor or Open and wrapped by m_StreamReader. IsClosed reports true
        /// whenever this field is null, whatever m_IsClosed holds.
        /// </summary>
        FileStream m_FileReader;
        /// <summary>
        /// All line reading goes through this reader, not through m_FileReader directly.
        /// QuickSearch replaces it with a new reader over the same rewound stream, so nothing may
        /// keep a reference to an earlier instance.
        /// </summary>
        StreamReader m_StreamReader;
        /// <summary>
        /// The full parser. Its StateChanged event runs m_StateMachine_StateChangedHandler, which
        /// builds the records. QuickSearch builds its own machine, so counting leaves this
        /// machine's state and stack untouched.
        /// </summary>
        StateMachine m_StateMachine;

        string m_FileName = "";
        /// <summary>
        /// Set by the StateChanged handler, first to a placeholder when the machine reports
        /// Accepted and then to the built record. Read clears it before parsing and restores it
        /// after its look-ahead pass, so the getters see the record of the last Read.
        /// </summary>
        SQLInsertStatement m_CurrentRecord;

        /// <summary>
        /// Zero-based position of the tag being parsed; RaiseError is always given these plus one.
        /// m_column is the index just past the current tag in the line. In ExecuteParsingLoop,
        /// m_row is set back to -1 whenever a further page is loaded, so after the first page it
        /// counts from the page start, not the file start.
        /// </summary>
        int m_column, m_row;
        /// <summary>
        /// Incremented for every row of VALUES that reaches the record-building step, even when
        /// building then fails. It is capped at m_TotalRecords when a count exists, and Read
        /// compares it with that count to decide whether to continue after a failed record.
        /// </summary>
        int m_CurrentRecordNumber;
        /// <summary>
        /// Set at the end of InitReader and cleared by Close. Read refuses to run without it, and
        /// InitReader refuses to run twice without a Close in between.
        /// </summary>
        bool m_IsReaderInitialized;
        /// <summary>
        /// Starts true, so an instance from the default constructor counts as closed until Open
        /// succeeds. It becomes false only after the file stream has been opened.
        /// </summary>
        bool m_IsClosed = true;
        /// <summary>
        /// Incremented each time a tag cannot be matched to a transition, alongside the RaiseError
        /// call. Parsing carries on after such an error.
        /// </summary>
        int m_ErrorCount;

        /// <summary>
        /// -1 means the records were not counted. QuickSearch sets it to 0 and increments it once
        /// per row of VALUES, and InitReader passes the result to ProcessingInitialized.
        /// </summary>
        private int m_TotalRecords = -1;
        /// <summary>
        /// Collects the text of the name part or BLOB argument currently being read. When the
        /// machine moves into the next name group, the handler pushes the collected text onto
        /// m_TableOrView and clears the recorder.
        /// </summary>
        private StringBuilder m_Recorder = new StringBuilder();
        /// <summary>
        /// Switched to BeginRecording when the first element carrying that marker is entered, and
        /// the recorder is cleared at that moment. Only the handler assigns this field.
        /// </summary>
        private Marker m_RecordingState;

        private bool m_IsSQLInsertAccepted = false;
        /// <summary>
        /// Holds the name parts in the order they were read: server, then database, schema, table
        /// and, for UPDATETEXT, column. Popping therefore yields the rightmost part first, which is
        /// why every consumer assigns the table or column at stack position 0 whatever the state
        /// names say.
        /// </summary>
        private Stack<string> m_TableOrView = new Stack<string>();
        private string m_ServerName = "";
        private string m_DatabaseName = "";
        private string m_SchemaName = "";
        private string m_TableName = "";
        private string m_ColumnName = "";
        /// <summary>
        /// Maps each column name, as written in the script or taken from the table definition, to
        /// its trimmed value text. The indexer assignment means a repeated column name keeps only
        /// its last value. It is cleared after every statement.
        /// </summary>
        private Dictionary<string, string> m_Columns = new Dictionary<string, string>();
        /// <summary>
        /// Raw text of the column list that follows the table name, appended tag by tag while in
        /// the column states. When the record is built it is split on commas, and it is cleared
        /// afterwards.
        /// </summary>
        private StringBuilder m_ColumnsList = new StringBuilder();
        /// <summary>
        /// Raw value text of the current VALUES row, without its outer parentheses. ExtractValues
        /// splits it into single values when the row closes.
        /// </summary>
        private StringBuilder m_ValuesList = new StringBuilder();
        /// <summary>
        /// The StreamReader is opened with this UTF-8 default before InitReader runs. InitReader
        /// later replaces the field. The reader rebuilt by QuickSearch takes its encoding from the
        /// old reader's CurrentEncoding, so the replaced value is used where this field is read
        /// directly, such as the string conversions in GetBytes and GetChar.
        /// </summary>
        private Encoding m_Encoding = Encoding.UTF8;
        /// <summary>
        /// Queue of lines not yet parsed by ExecuteParsingLoop, consumed from the front. When
        /// parsing stops in the middle of a line, the rest of that line is inserted back at the
        /// front. The field is set to null once the stream is exhausted.
        /// </summary>
        private List<string> m_lines = new List<string>();
        private bool m_endsWithNewLine;
        private List<string> m_page = new List<string>();
        /// <summary>
        /// Line count of the most recently loaded page. ExecuteParsingFullScriptLoop also reads it
        /// when recomputing its own row limit.
        /// </summary>
        private int m_linesOnPage;
        /// <summary>
        /// Running number of lines loaded by ExecuteParsingLoop. Its finally block compares m_row
        /// with this value minus one to decide when to load the next page.
        /// </summary>
        private int m_totalLines;
        /// <summary>
        /// The line being tokenized. ExtractTags receives it by reference and may change it, and
        /// tag columns and the text pushed back after an early stop are both taken from it.
        /// </summary>
        private string m_line = "";
        /// <summary>
        /// Spellings from OperatorsLookup and KeywordsLookup, given to ExtractTags to split lines
        /// into tags. The constructor and Open append to it, and nothing clears it.
        /// </summary>
        private List<string> m_Keywords = new List<string>();
        /// <summary>
        /// Reduces a raw value text to a value before type conversion. Its State property is
        /// checked afterwards to tell whether the text was a binary constant.
        /// </summary>
        private ExpressionEvaluator m_Evaluator = new ExpressionEvaluator();
        /// <summary>
        /// Arguments of the BLOB statement being parsed, read back by position rather than by name.
        /// UPDATETEXT fills pointer, insert offset, delete length and data, in that order. UPDATE
        /// .WRITE fills value, offset and length. The list is cleared after a chunk file is
        /// created.
        /// </summary>
        private List<SQLVariable> m_Variables = new List<SQLVariable>();
        /// <summary>
        /// Row and column where the last INSERT keyword began. They are copied into each built
        /// record, and Read restores them after its look-ahead pass, which may overwrite them.
        /// </summary>
        private int m_CurrentInsertRow = 0;
        private int m_CurrentInsertColumn = 0;
        private IScripting m_Scripter = null; 
        /// <summary>
        /// Set while the parser is inside a quoted string or binary constant. In that state, value
        /// tags are recorded as raw source text and BLOB data tags are accumulated instead of being
        /// treated as syntax.
        /// </summary>
        private bool m_IsTextSectionStarted = false;
        /// <summary>
        /// Remembers how the UPDATETEXT data started: apostrophe, N' prefix or binary prefix. The
        /// end test uses it: a string ends on an apostrophe tag, and a binary constant ends on the
        /// first tag that is not a plain string.
        /// </summary>
        private SQLKeyword m_TextSectionStartedCondition = SQLKeyword.Any;

        /// <summary>
        /// If set to true, the current parsing loop stops at the next line.
        /// </summary>
        public bool IsCancelled;

        /// <summary>
        /// The directory where the BLOB field value chunks are stored.
        /// </summary>
        public string BLOBTemporaryDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Chunks");

        /// <summary>
        /// This property defines the encodeing of the text section of the input SQL script.
        /// </summary>
        public Encoding Encoding
        {
            get
            {
                return m_Encoding;
            }
        }

        /// <summary>
        /// Raised by RaiseError with the formatted message, after the message has been logged.
        /// Parsing continues after the event returns.
        /// </summary>
        private event OnParseError m_OnParseError;
        /// <summary>
        /// The event is raised when the error occurs during parsing of the input SQL script.
        /// </summary>
        public event OnParseError ParsingErrorDetected
        {
            add
            {
                m_OnParseError += value;
            }
            remove
            {
                m_OnParseError -= value;
            }
        }

        /// <summary>
        /// Raised once at the end of InitReader with m_TotalRecords, which is -1 when counting was
        /// skipped.
        /// </summary>
        private event OnInitProgress m_OnInitProgress;
        /// <summary>
        /// The event is raised when the processing is initialized and total number of processing steps is calculated.
        /// </summary>
        public event OnInitProgress ProcessingInitialized
        {
            add
            {
                m_OnInitProgress += value;
            }
            remove
            {
                m_OnInitProgress -= value;
            }
        }

        /// <summary>
        /// Raised by QuickSearch before counting and for each counted record, and by Read after
        /// every call, even when Read throws. The second argument is the running count or the
        /// current record number.
        /// </summary>
        private event OnIncrementProgress m_OnIncrementProgress;
        /// <summary>
        /// The event is raised when the next input SQL statement is retrieved.
        /// </summary>
        public event OnIncrementProgress OnIncrementProgress
        {
            add
            {
                m_OnIncrementProgress += value;
            }
            remove
            {
                m_OnIncrementProgress -= value;
            }
        }

        /// <summary>
        /// This property defines the loaded file name.
        /// </summary>
        public string FileName
        {
            get
            {
                return m_FileName;
            }
        }

        /// <summary>
        /// This property defines the total number of records in the input SQL script.
        /// </summary>
        public int TotalRecords
        {
            get
            {
                return m_TotalRecords;
            }
        }

        /// <summary>
        /// This property defines the current record number from the input SQL script.
        /// </summary>
        public int CurrentRecordNumber
        {
            get
            {
                return m_CurrentRecordNumber;
            }
        }

        /// <summary>
        /// This property contains the current record from the input SQL script.
        /// </summary>
        public SQLInsertStatement CurrentRecord
        {
            get
            {
                return m_CurrentRecord;
            }
        }

        /// <summary>
        /// Create an instance of the Data Script Reader
        /// </summary>
        public DataScriptReader()
        {
            // Leaves the reader closed, with no scripter and no state machine. Open must be called
            // before InitReader and Read can be used.
            m_IsClosed = true;
            m_FileName = "";
            m_Scripter = null;
            m_StateMachine = null;
        }

        /// <summary>
        /// Create an instance of the Data Script Reader
        /// </summary>
        /// <param name="scripter">The scripert engine</param>
        /// <param name="file">The path of the SQL generate script file</param>
        public DataScriptReader(IScripting scripter, string file)
        {
            // Checked before any file is touched, so a missing scripter leaves no stream open.
            if (scripter == null)
                 throw new ArgumentNullException("The scripting manager is null.");

            m_IsClosed = true;
            m_FileName = file;
            m_Scripter = scripter;

            // When the file does not exist, a ParserException is thrown and m_IsClosed stays true.
            // If opening succeeds, only then is the reader marked open.
            if (File.Exists(file))
            {
                m_FileReader = File.OpenRead(file);
                // The stream is wrapped with the UTF-8 default, because the encoding parameter of
                // InitReader is not known yet.
                m_StreamReader = new StreamReader(m_FileReader, m_Encoding);
                m_IsClosed = false; //mark as open
            }
            else
            {
                throw new ParserException(string.Format("Script file: \"{0}\" is missing.", file));
            }

            //------------------------------------------
            m_Keywords.AddRange(SQLParserHelpers.OperatorsLookup.Keys.ToList());
            // Operators are added before keywords. ExtractTags receives them in this order as the
            // spellings that separate tags.
            m_Keywords.AddRange(SQLParserHelpers.KeywordsLookup.Keys.ToList());

            // The handler is attached only after BuildSQLParserStateMachine has called Start. The
            // start-up of the machine therefore runs without this handler.
            m_StateMachine = BuildSQLParserStateMachine("SQL Insert Statements Parser", ParserType.FullParser);
            m_StateMachine.StateChanged += m_StateMachine_StateChangedHandler;
        }

        /// <summary>
        /// Parse the SQL Insert Statements.
        /// </summary>
        /// <remarks>
        /// <para>The code below builds the following SQL statements parse tree:</para>
        /// <pre><code>
        /// INSERT INTO [MyDatabase].[dbo].[Table1] ([Field 1], Field2.., [Blob field chunk-1], [blob field chunk-2...]) 
        /// VALUES ('Value1', Value2,... CONVERT(varbinary(72), '98************ED11DF35FBE99F130B20445358523BE400B3B2427***90122F6DD93296047D932B70476A2***00000000', 2), ...)
        /// UPDATE [MyDatabase].[dbo].[Table1] SET [Field1].WRITE(CONVERT(varbinary(72), '98************ED11DF35FBE99F130B20445358523BE400B3B2427***90122F6DD93296047D932B70***476A300000000', 2), 14, NULL)
        /// UPDATETEXT [MyDatabase].[dbo].[Table1].[Field1] TEXTPTR_1 NULL NULL WITH LOG 'OrMyBlobData';
        /// </code></pre>
        /// </remarks>
        /// <example>The following code example demonstrates binding and parsing of statements above.
        /// <code>
        /// DataScriptReader dsr = new DataScriptReader(MyScriptingObject, "SQLScript.sql");
        /// 
        /// while (dsr.Read())
        /// {
        ///     Debug.WriteLine(dsr.CurrentRecord);
        /// }
        /// dsr.Close();
        /// </code>
        /// </example>
        private StateMachine BuildSQLParserStateMachine(string stateMachineName, ParserType parserType)
        {
            // The parser type is stored as UserData, so the same builder serves the full parser
            // and the quick-search counter. Which handler is attached afterwards decides what
            // happens on each state change.
            var ret = new StateMachine(stateMachineName);
            ret.UserData = parserType;
            //---------------------------------------

            var ready = new StateMachineElement(1, "Ready", SQLState.READY, true, true) { };
            // The first constructor argument is the element ID that
            // m_StateMachine_StateChangedHandler switches on. Changing an ID needs the matching
            // case lists and ID arrays in the handler changed as well. Elements built with a
            // Marker argument are the ones whose UserData the handler treats as a recording step.
            var commentSection = new StateMachineElement(2, "CommentSection", SQLState.COMMENT_SECTION) { };
            var inLineCommentSection = new StateMachineElement(3, "InLineCommentSection", SQLState.INLINE_COMMENT_SECTION) { };
            var setSection = new StateMachineElement(4, "SETSection", SQLState.SET_SECTION) { };

            var exec = new StateMachineElement(10, "EXEC", SQLState.EXEC) { };
            var beginOfExec = new StateMachineElement(11, "BeginOfExec", SQLState.BEGIN_EXEC) { };

            var insert = new StateMachineElement(20, "INSERT", SQLState.INSERT) { };
            var into = new StateMachineElement(21, "INTO", SQLState.INTO) { };
            // The four variants of each name part are: 1 inside brackets, 2 after the closing
            // bracket, 3 after the full stop that follows, and 4 for an unbracketed name. The
            // first part is called server here, but the handler assigns parts from the right, so
            // in [T] alone this state holds the table.
            var serverName1 = new StateMachineElement(22, "ServerName1", SQLState.SERVER_NAME, false, false, Marker.BeginRecording) { };
            var serverName2 = new StateMachineElement(23, "ServerName2", SQLState.SERVER_NAME, false, false, Marker.BeginRecording) { };
            var serverName3 = new StateMachineElement(24, "ServerName3", SQLState.SERVER_NAME, false, false, Marker.BeginRecording) { };
            var serverName4 = new StateMachineElement(80, "ServerName4", SQLState.SERVER_NAME, false, false, Marker.BeginRecording) { };
            var databaseName1 = new StateMachineElement(25, "DatabaseName1", SQLState.DATABASE_NAME, false, false, Marker.BeginRecording) { };
            var databaseName2 = new StateMachineElement(26, "DatabaseName2", SQLState.DATABASE_NAME, false, false, Marker.BeginRecording) { };
            var databaseName3 = new StateMachineElement(27, "DatabaseName3", SQLState.DATABASE_NAME, false, false, Marker.BeginRecording) { };
            var databaseName4 = new StateMachineElement(81, "DatabaseName4", SQLState.DATABASE_NAME, false, false, Marker.BeginRecording) { };
            var schemaName1 = new StateMachineElement(28, "SchemaName1", SQLState.SCHEMA_NAME, false, false, Marker.BeginRecording) { };
            var schemaName2 = new StateMachineElement(29, "SchemaName2", SQLState.SCHEMA_NAME, false, false, Marker.BeginRecording) { };
            var schemaName3 = new StateMachineElement(30, "SchemaName3", SQLState.SCHEMA_NAME, false, false, Marker.BeginRecording) { };
            var schemaName4 = new StateMachineElement(82, "SchemaName4", SQLState.SCHEMA_NAME, false, false, Marker.BeginRecording) { };
            var tableName1 = new StateMachineElement(31, "TableName1", SQLState.TABLE_NAME, false, false, Marker.BeginRecording) { };
            var tableName2 = new StateMachineElement(32, "TableName2", SQLState.TABLE_NAME, false, false, Marker.BeginRecording) { };
            var tableName3 = new StateMachineElement(33, "TableName3", SQLState.TABLE_NAME, false, false, Marker.BeginRecording) { };
            var tableName4 = new StateMachineElement(83, "TableName4", SQLState.TABLE_NAME, false, false, Marker.BeginRecording) { };
            var beginOfColumns = new StateMachineElement(34, "BeginOfColumns", SQLState.BEGIN_COLUMNS, false, false, Marker.BeginRecording) { };
            var columnsList = new StateMachineElement(35, "ColumnsList", SQLState.COLUMNS_LIST, false, false, Marker.BeginRecording) { };
            var endOfColumns = new StateMachineElement(36, "EndOfColumns", SQLState.END_COLUMNS, false, false, Marker.EndRecording) { };
            var values = new StateMachineElement(37, "VALUES", SQLState.VALUES) { };
            var expression = new StateMachineElement(39, "Expression", SQLState.EXPRESSION, false, false, Marker.BeginRecording) { };
            var nextExpression = new StateMachineElement(40, "NextExpression", SQLState.NEXT_EXPRESSION, false, false, Marker.BeginRecording) { };
            var endOfInsert = new StateMachineElement(42, "EndOfInsert", SQLState.END_VALUES, false, true, Marker.EndRecording) { };

            //Identity insert
            var declare = new StateMachineElement(43, "DECLARE", SQLState.DECLARE) { };
            var declarePointer = new StateMachineElement(44, "DECLARE Pointer", SQLState.EXEC) { };

            var updateText = new StateMachineElement(50, "UPDATETEXT", SQLState.UPDATE_TEXT) { };
            var updateTextServerName1 = new StateMachineElement(51, "UPDATETEXT ServerName1", SQLState.SERVER_NAME, false, false, Marker.BeginRecording) { };
            var updateTextServerName2 = new StateMachineElement(52, "UPDATETEXT ServerName2", SQLState.SERVER_NAME, false, false, Marker.BeginRecording) { };
            var updateTextServerName3 = new StateMachineElement(53, "UPDATETEXT ServerName3", SQLState.SERVER_NAME, false, false, Marker.BeginRecording) { };
            var updateTextServerName4 = new StateMachineElement(84, "UPDATETEXT ServerName4", SQLState.SERVER_NAME, false, false, Marker.BeginRecording) { };
            var updateTextDatabaseName1 = new StateMachineElement(54, "UPDATETEXT DatabaseName1", SQLState.DATABASE_NAME, false, false, Marker.BeginRecording) { };
            var updateTextDatabaseName2 = new StateMachineElement(55, "UPDATETEXT DatabaseName2", SQLState.DATABASE_NAME, false, false, Marker.BeginRecording) { };
            var updateTextDatabaseName3 = new StateMachineElement(56, "UPDATETEXT DatabaseName3", SQLState.DATABASE_NAME, false, false, Marker.BeginRecording) { };
            var updateTextDatabaseName4 = new StateMachineElement(85, "UPDATETEXT DatabaseName4", SQLState.DATABASE_NAME, false, false, Marker.BeginRecording) { };
            var updateTextSchemaName1 = new StateMachineElement(57, "UPDATETEXT SchemaName1", SQLState.SCHEMA_NAME, false, false, Marker.BeginRecording) { };
            var updateTextSchemaName2 = new StateMachineElement(58, "UPDATETEXT SchemaName2", SQLState.SCHEMA_NAME, false, false, Marker.BeginRecording) { };
            var updateTextSchemaName3 = new StateMachineElement(59, "UPDATETEXT SchemaName3", SQLState.SCHEMA_NAME, false, false, Marker.BeginRecording) { };
            var updateTextSchemaName4 = new StateMachineElement(86, "UPDATETEXT SchemaName4", SQLState.SCHEMA_NAME, false, false, Marker.BeginRecording) { };
            var updateTextTableName1 = new StateMachineElement(60, "UPDATETEXT TableName1", SQLState.TABLE_NAME, false, false, Marker.BeginRecording) { };
            var updateTextTableName2 = new StateMachineElement(61, "UPDATETEXT TableName2", SQLState.TABLE_NAME, false, false, Marker.BeginRecording) { };
            var updateTextTableName3 = new StateMachineElement(62, "UPDATETEXT TableName3", SQLState.TABLE_NAME, false, false, Marker.BeginRecording) { };
            var updateTextTableName4 = new StateMachineElement(87, "UPDATETEXT TableName4", SQLState.TABLE_NAME, false, false, Marker.BeginRecording) { };
            var updateTextColumnName1 = new StateMachineElement(63, "UPDATETEXT ColumnName1", SQLState.COLUMN_NAME, false, false, Marker.BeginRecording) { };
            var updateTextColumnName2 = new StateMachineElement(64, "UPDATETEXT ColumnName2", SQLState.COLUMN_NAME, false, false, Marker.BeginRecording) { };
            var updateTextColumnName3 = new StateMachineElement(65, "UPDATETEXT ColumnName3", SQLState.COLUMN_NAME, false, false, Marker.BeginRecording) { };
            var updateTextColumnName4 = new StateMachineElement(88, "UPDATETEXT ColumnName4", SQLState.COLUMN_NAME, false, false, Marker.BeginRecording) { };
            // The UPDATETEXT arguments after the column name each have their own state: pointer
            // keyword, pointer name, insert offset, delete length, then the text to insert. The
            // handler stores them into m_Variables in exactly this order.
            var updateTextPointer = new StateMachineElement(66, "UPDATETEXT Pointer", SQLState.DEST_TEXT_POINTER, false, false, Marker.BeginRecording) { };
            var updateTextPointerName = new StateMachineElement(67, "UPDATETEXT Pointer Name", SQLState.DEST_TEXT_POINTER_NAME, false, false, Marker.BeginRecording) { };
            var updateTextInsertOffset = new StateMachineElement(68, "UPDATETEXT Insert Offset", SQLState.INSERT_OFFSET, false, false, Marker.BeginRecording) { };
            var updateTextDeleteLength = new StateMachineElement(69, "UPDATETEXT Delete Length", SQLState.DELETE_LENGTH, false, false, Marker.BeginRecording) { };
            var updateTextTextToInsert = new StateMachineElement(70, "UPDATETEXT Insert Text", SQLState.TEXT_TO_INSERT, false, false, Marker.BeginRecording) { };


            var update = new StateMachineElement(90, "UPDATE", SQLState.UPDATE) { };
            var updateServerName1 = new StateMachineElement(91, "UPDATE ServerName1", SQLState.SERVER_NAME, false, false, Marker.BeginRecording) { };
            var updateServerName2 = new StateMachineElement(92, "UPDATE ServerName2", SQLState.SERVER_NAME, false, false, Marker.BeginRecording) { };
            var updateServerName3 = new StateMachineElement(93, "UPDATE ServerName3", SQLState.SERVER_NAME, false, false, Marker.BeginRecording) { };
            var updateDatabaseName1 = new StateMachineElement(95, "UPDATE DatabaseName1", SQLState.DATABASE_NAME, false, false, Marker.BeginRecording) { };
            var updateDatabaseName2 = new StateMachineElement(96, "UPDATE DatabaseName2", SQLState.DATABASE_NAME, false, false, Marker.BeginRecording) { };
            var updateDatabaseName3 = new StateMachineElement(97, "UPDATE DatabaseName3", SQLState.DATABASE_NAME, false, false, Marker.BeginRecording) { };
            var updateSchemaName1 = new StateMachineElement(99, "UPDATE SchemaName1", SQLState.SCHEMA_NAME, false, false, Marker.BeginRecording) { };
            var updateSchemaName2 = new StateMachineElement(100, "UPDATE SchemaName2", SQLState.SCHEMA_NAME, false, false, Marker.BeginRecording) { };
            var updateSchemaName3 = new StateMachineElement(101, "UPDATE SchemaName3", SQLState.SCHEMA_NAME, false, false, Marker.BeginRecording) { };
            var updateTableName1 = new StateMachineElement(103, "UPDATE TableName1", SQLState.TABLE_NAME, false, false, Marker.BeginRecording) { };
            var updateTableName2 = new StateMachineElement(104, "UPDATE TableName2", SQLState.TABLE_NAME, false, false, Marker.BeginRecording) { };
            var updateSet = new StateMachineElement(106, "UPDATE SET", SQLState.UPDATE_SET) { };
            var updateColumnName1 = new StateMachineElement(107, "UPDATE ColumnName1", SQLState.COLUMN_NAME, false, false, Marker.BeginRecording) { };
            var updateColumnName2 = new StateMachineElement(108, "UPDATE ColumnName2", SQLState.COLUMN_NAME, false, false, Marker.BeginRecording) { };
            var updateColumnName3 = new StateMachineElement(109, "UPDATE ColumnName3", SQLState.COLUMN_NAME, false, false, Marker.BeginRecording) { };
            var updateWrite = new StateMachineElement(111, "UPDATE WRITE", SQLState.UPDATE_WRITE) { };
            var updateBeginWrite = new StateMachineElement(112, "UPDATE Begin WRITE", SQLState.UPDATE_BEGIN_WRITE) { };
            var beginOfWriteParams = new StateMachineElement(113, "BeginOfWriteParams", SQLState.BEGIN_WRITE) { };
            var writeExpression = new StateMachineElement(114, "Write Expression", SQLState.WRITE_VALUE, false, false, Marker.BeginRecording) { };
            var writeOffset = new StateMachineElement(115, "Write Offset", SQLState.WRITE_OFFSET, false, false, Marker.BeginRecording) { };
            var writeLength = new StateMachineElement(116, "Write Length", SQLState.WRITE_LENGTH, false, false, Marker.BeginRecording) { };
            var endOfWriteParams = new StateMachineElement(117, "EndOfWriteParams", SQLState.END_WRITE, false, false, null) { };

            var identityInsert = new StateMachineElement(118, "Identity Insert", SQLState.IDENTITY_INSERT) { };
            var identityInsertSchemaName1 = new StateMachineElement(119, "Identity Insert SchemaName1", SQLState.SCHEMA_NAME) { };
            var identityInsertTableName1 = new StateMachineElement(120, "Identity Insert TableName1", SQLState.TABLE_NAME) { };

            //---------------------------------------
            ret.Clear();

            ret.AddNewElement(ready);

            //comment and set section
            ret.AddNewElement(commentSection);
            ret.AddNewElement(inLineCommentSection);
            ret.AddNewElement(setSection);

            ret.AddNewElement(exec);
            ret.AddNewElement(beginOfExec);

            ret.AddNewElement(insert);
            ret.AddNewElement(into);
            ret.AddNewElement(serverName1);
            ret.AddNewElement(serverName2);
            ret.AddNewElement(serverName3);
            ret.AddNewElement(serverName4);
            ret.AddNewElement(databaseName1);
            ret.AddNewElement(databaseName2);
            ret.AddNewElement(databaseName3);
            ret.AddNewElement(databaseName4);
            ret.AddNewElement(schemaName1);
            ret.AddNewElement(schemaName2);
            ret.AddNewElement(schemaName3);
            ret.AddNewElement(schemaName4);
            ret.AddNewElement(tableName1);
            ret.AddNewElement(tableName2);
            ret.AddNewElement(tableName3);
            ret.AddNewElement(tableName4);
            ret.AddNewElement(beginOfColumns);
            ret.AddNewElement(columnsList);
            ret.AddNewElement(endOfColumns);
            ret.AddNewElement(values);

            ret.AddNewElement(expression);
            ret.AddNewElement(nextExpression);
            ret.AddNewElement(endOfInsert);

            ret.AddNewElement(updateText);
            ret.AddNewElement(updateTextServerName1);
            ret.AddNewElement(updateTextServerName2);
            ret.AddNewElement(updateTextServerName3);
            ret.AddNewElement(updateTextServerName4);
            ret.AddNewElement(updateTextDatabaseName1);
            ret.AddNewElement(updateTextDatabaseName2);
            ret.AddNewElement(updateTextDatabaseName3);
            ret.AddNewElement(updateTextDatabaseName4);
            ret.AddNewElement(updateTextSchemaName1);
            ret.AddNewElement(updateTextSchemaName2);
            ret.AddNewElement(updateTextSchemaName3);
            ret.AddNewElement(updateTextSchemaName4);
            ret.AddNewElement(updateTextTableName1);
            ret.AddNewElement(updateTextTableName2);
            ret.AddNewElement(updateTextTableName3);
            ret.AddNewElement(updateTextTableName4);
            ret.AddNewElement(updateTextColumnName1);
            ret.AddNewElement(updateTextColumnName2);
            ret.AddNewElement(updateTextColumnName3);
            ret.AddNewElement(updateTextColumnName4);
            ret.AddNewElement(updateTextPointer);
            ret.AddNewElement(updateTextPointerName);
            ret.AddNewElement(updateTextInsertOffset);
            ret.AddNewElement(updateTextDeleteLength);
            ret.AddNewElement(updateTextTextToInsert);

            ret.AddNewElement(update);
            ret.AddNewElement(updateServerName1);
            ret.AddNewElement(updateServerName2);
            ret.AddNewElement(updateServerName3);
            ret.AddNewElement(updateDatabaseName1);
            ret.AddNewElement(updateDatabaseName2);
            ret.AddNewElement(updateDatabaseName3);
            ret.AddNewElement(updateSchemaName1);
            ret.AddNewElement(updateSchemaName2);
            ret.AddNewElement(updateSchemaName3);
            ret.AddNewElement(updateTableName1);
            ret.AddNewElement(updateTableName2);
            ret.AddNewElement(updateSet);
            ret.AddNewElement(updateColumnName1);
            ret.AddNewElement(updateColumnName2);
            ret.AddNewElement(updateColumnName3);
            ret.AddNewElement(updateWrite);
            ret.AddNewElement(updateBeginWrite);
            ret.AddNewElement(writeExpression);
            ret.AddNewElement(writeOffset);
            ret.AddNewElement(writeLength);
            ret.AddNewElement(endOfWriteParams);

            //---------------------------------------
            ret.Link(ready, ready, "Any character", (ResolverDelegate)null);

            // A nested opening pushes onto the machine's stack and a closing pops. The two pop
            // links on END_MULTILINE_COMMENT, back to commentSection and out to Ready, share one
            // keyword, so StateMachine decides between them, presumably by the stack contents.
            ret.Link(ready, commentSection, "EnterMultilineCommentSection", SQLKeyword.BEGIN_MULTILINE_COMMENT);
            ret.LinkPushOnStack(commentSection, commentSection, "Begin Nested Multiline Comment Section", SQLKeyword.BEGIN_MULTILINE_COMMENT);
            ret.LinkPopFromStack(commentSection, commentSection, "End Nested Multiline Comment Section", SQLKeyword.END_MULTILINE_COMMENT);
            ret.LinkPopFromStack(commentSection, ready, "End Multiline Comment Section", SQLKeyword.END_MULTILINE_COMMENT);
            ret.Link(commentSection, ready, "LeaveMultilineCommentSection", SQLKeyword.END_MULTILINE_COMMENT);

            // An inline comment ends only on NEWLINE. The parsing loops send that keyword
            // themselves at the end of every line still in this state, because the line text
            // handed to the machine carries no line break.
            ret.Link(ready, inLineCommentSection, "EnterInlineCommentSection", SQLKeyword.INLINE_COMMENT);
            ret.Link(inLineCommentSection, ready, "LeaveInlineCommentSection", SQLKeyword.NEWLINE);

            ret.Link(commentSection, commentSection, "InCommentSection", (ResolverDelegate)null);
            // CommentResolver looks inside plain text tags for the end-of-comment spelling, so a
            // comment that closes inside a longer tag still returns to Ready.
            ret.Link(commentSection, commentSection, "InCommentSection2", CommentResolver);
            ret.Link(inLineCommentSection, inLineCommentSection, "InLineCommentSection", (ResolverDelegate)null);
            ret.Link(inLineCommentSection, inLineCommentSection, "InLineCommentSection2", CommentResolver);

            //---------------------------------------
            ret.Link(ready, ready, "Skip", AnyResolver);

            //---------------------------------------
            ret.Link(ready, setSection, "EnterSetSection", SQLKeyword.SET);
            ret.Link(setSection, setSection, "InSetSection", AnyResolver);
            ret.Link(setSection, setSection, "LeaveSetSection", SQLKeyword.SET);
            ret.Link(setSection, ready, "LeaveSetSection", SQLKeyword.ON);
            ret.Link(setSection, ready, "LeaveSetSection", SQLKeyword.OFF);
            ret.Link(setSection, ready, "LeaveSetSection", SQLKeyword.SEMICOLON);
            ret.Link(setSection, ready, "LeaveSetSection", SQLKeyword.GO);
            //---------------------------------------
            ret.Link(ready, exec, "Begin EXEC", SQLKeyword.EXEC);
            ret.Link(ready, exec, "Begin EXECUTE", SQLKeyword.EXEC);
            
            // After EXEC (, an apostrophe or N' prefix pushes and returns to Ready, so the
            // statements inside the quoted command string are parsed like top-level ones. The
            // closing apostrophe pops back, and the closing parenthesis leaves the EXEC.
            ret.Link(exec, beginOfExec, "Command", SQLKeyword.LEFT_PARENTHESIS);
            ret.LinkPushOnStack(beginOfExec, ready, "Begin Parsing Commands in EXEC statement", SQLKeyword.APOSTROPHE);
            ret.LinkPushOnStack(beginOfExec, ready, "Begin Parsing Commands in EXEC statement", SQLKeyword.PREFIX_UNICODE_STRING);
            ret.LinkPopFromStack(ready, beginOfExec, "End Parsing Commands in EXEC statement", SQLKeyword.APOSTROPHE);
            ret.Link(beginOfExec, ready, "Parsing EXEC Commands Completed", SQLKeyword.RIGHT_PARENTHESIS);

            //---------------------------------------
            ret.Link(ready, insert, "INSERT", SQLKeyword.INSERT);
            ret.Link(insert, into, "INTO", SQLKeyword.INTO);
            ret.Link(into, serverName1, "Table1", AnyResolver);
            ret.Link(insert, serverName1, "Table2", SQLKeyword.LEFT_SQUARE_BRACKET);
            ret.Link(insert, serverName1, "Table3", AnyResolver);

            ret.Link(into, serverName1, "ServerName1", SQLKeyword.LEFT_SQUARE_BRACKET);
            ret.Link(serverName1, serverName1, "ServerName2", AnyResolver);
            ret.Link(serverName1, serverName2, "ServerName3", SQLKeyword.RIGHT_SQUARE_BRACKET);
            ret.Link(serverName2, serverName3, "ServerName3", SQLKeyword.FULL_STOP);
            //---------------------------------------
            ret.Link(serverName2, beginOfColumns, "Columns1", SQLKeyword.LEFT_PARENTHESIS);
            ret.Link(serverName2, values, "Values1", SQLKeyword.VALUES);
            //---------------------------------------
            ret.Link(into, serverName4, "ServerName4", AnyResolver);
            ret.Link(serverName4, serverName4, "ServerName4", AnyResolver);
            ret.Link(serverName4, serverName3, "ServerName3", SQLKeyword.FULL_STOP);

            //---------------------------------------
            ret.Link(serverName3, databaseName1, "DatabaseName1", SQLKeyword.LEFT_SQUARE_BRACKET);
            ret.Link(databaseName1, databaseName1, "DatabaseName2", AnyResolver);
            ret.Link(databaseName1, databaseName2, "DatabaseName3", SQLKeyword.RIGHT_SQUARE_BRACKET);
            ret.Link(databaseName2, databaseName3, "DatabaseName3", SQLKeyword.FULL_STOP);

            //---------------------------------------
            ret.Link(databaseName2, beginOfColumns, "Columns1", SQLKeyword.LEFT_PARENTHESIS);
            ret.Link(databaseName2, values, "Values1", SQLKeyword.VALUES);
            //---------------------------------------
            ret.Link(databaseName3, schemaName1, "SchemaName1", SQLKeyword.LEFT_SQUARE_BRACKET);
            ret.Link(schemaName1, schemaName1, "SchemaName2", AnyResolver);
            ret.Link(schemaName1, schemaName2, "SchemaName3", SQLKeyword.RIGHT_SQUARE_BRACKET);
            ret.Link(schemaName2, schemaName3, "SchemaName3", SQLKeyword.FULL_STOP);
            //---------------------------------------
            ret.Link(schemaName2, beginOfColumns, "Columns1", SQLKeyword.LEFT_PARENTHESIS);
            ret.Link(schemaName2, values, "Values1", SQLKeyword.VALUES);
            //---------------------------------------
            ret.Link(schemaName3, tableName1, "TableName1", SQLKeyword.LEFT_SQUARE_BRACKET);
            ret.Link(tableName1, tableName1, "TableName2", AnyResolver);
            ret.Link(tableName1, tableName2, "TableName3", SQLKeyword.RIGHT_SQUARE_BRACKET);
            ret.Link(tableName2, tableName3, "TableName3", SQLKeyword.FULL_STOP);
            //---------------------------------------
            ret.Link(tableName2, beginOfColumns, "Columns1", SQLKeyword.LEFT_PARENTHESIS);
            ret.Link(tableName2, values, "Values1", SQLKeyword.VALUES);

            //---------------------------------------
            ret.Link(beginOfColumns, beginOfColumns, "Column Name", AnyResolver);
            ret.Link(beginOfColumns, columnsList, "Next column", SQLKeyword.COMMA);
            ret.Link(columnsList, beginOfColumns, "Back to Column Name", AnyResolver);
            ret.Link(beginOfColumns, endOfColumns, "End columns", SQLKeyword.RIGHT_PARENTHESIS);

            ret.Link(endOfColumns, values, "VALUES", SQLKeyword.VALUES);

            // Parentheses inside a value, such as CONVERT(varbinary(72), ...), push and pop on the
            // stack. Only the outermost closing parenthesis takes the pop link back to values.
            ret.LinkPushOnStack(values, expression, "Begin values", SQLKeyword.LEFT_PARENTHESIS);
            ret.Link(expression, expression, "Current Expression", AnyResolver);
            ret.LinkPushOnStack(expression, expression, "Begin Nested Expression", SQLKeyword.LEFT_PARENTHESIS);
            ret.LinkPopFromStack(expression, expression, "End Nested Expression", SQLKeyword.RIGHT_PARENTHESIS);
            // This pop back to values is the transition that m_StateMachine_StateChangedHandler
            // treats as the end of one row. It leads to the table lookup and the building of
            // CurrentRecord. Another ( after VALUES starts the next row of the same statement.
            ret.LinkPopFromStack(expression, values, "End Expression", SQLKeyword.RIGHT_PARENTHESIS);
            ret.Link(expression, nextExpression, "Next Expression", SQLKeyword.COMMA);
            ret.Link(nextExpression, expression, "Next Expression", AnyResolver);
            ret.LinkPushOnStack(nextExpression, expression, "Begin Nested Expression", SQLKeyword.LEFT_PARENTHESIS);

            //---------------------------------------
            ret.Link(ready, updateText, "UpdateText", SQLKeyword.UPDATETEXT);
            ret.Link(updateText, updateTextServerName1, "UT ServerName1", SQLKeyword.LEFT_SQUARE_BRACKET);
            ret.Link(updateTextServerName1, updateTextServerName1, "UT ServerName2", AnyResolver);
            ret.Link(updateTextServerName1, updateTextServerName2, "UT ServerName3", SQLKeyword.RIGHT_SQUARE_BRACKET);
            ret.Link(updateTextServerName2, updateTextServerName3, "UT ServerName3", SQLKeyword.FULL_STOP);
            ret.Link(updateTextServerName2, updateTextPointer, "UT PointerName", SQLKeyword.POINTER);

            ret.Link(updateTextServerName3, updateTextDatabaseName1, "UT DatabaseName1", SQLKeyword.LEFT_SQUARE_BRACKET);
            ret.Link(updateTextDatabaseName1, updateTextDatabaseName1, "UT DatabaseName2", AnyResolver);
            ret.Link(updateTextDatabaseName1, updateTextDatabaseName2, "UT DatabaseName3", SQLKeyword.RIGHT_SQUARE_BRACKET);
            ret.Link(updateTextDatabaseName2, updateTextDatabaseName3, "UT DatabaseName3", SQLKeyword.FULL_STOP);
            ret.Link(updateTextDatabaseName2, updateTextPointer, "UT PointerName", SQLKeyword.POINTER);

            ret.Link(updateTextDatabaseName3, updateTextSchemaName1, "UT SchemaName1", SQLKeyword.LEFT_SQUARE_BRACKET);
            ret.Link(updateTextSchemaName1, updateTextSchemaName1, "UT SchemaName2", AnyResolver);
            ret.Link(updateTextSchemaName1, updateTextSchemaName2, "UT SchemaName3", SQLKeyword.RIGHT_SQUARE_BRACKET);
            ret.Link(updateTextSchemaName2, updateTextSchemaName3, "UT SchemaName3", SQLKeyword.FULL_STOP);
            ret.Link(updateTextSchemaName2, updateTextPointer, "UT PointerName", SQLKeyword.POINTER);

            ret.Link(updateTextSchemaName3, updateTextTableName1, "UT TableName1", SQLKeyword.LEFT_SQUARE_BRACKET);
            ret.Link(updateTextTableName1, updateTextTableName1, "UT TableName2", AnyResolver);
            ret.Link(updateTextTableName1, updateTextTableName2, "UT TableName3", SQLKeyword.RIGHT_SQUARE_BRACKET);
            ret.Link(updateTextTableName2, updateTextTableName3, "UT TableName3", SQLKeyword.FULL_STOP);
            ret.Link(updateTextTableName2, updateTextPointer, "UT PointerName", SQLKeyword.POINTER);

            ret.Link(updateTextTableName3, updateTextColumnName1, "UT ColumnName1", SQLKeyword.LEFT_SQUARE_BRACKET);
            ret.Link(updateTextColumnName1, updateTextColumnName1, "UT ColumnName2", AnyResolver);
            ret.Link(updateTextColumnName2, updateTextColumnName2, "UT ColumnName3", SQLKeyword.RIGHT_SQUARE_BRACKET);
            ret.Link(updateTextColumnName2, updateTextPointer, "UT PointerName", SQLKeyword.POINTER);

            // Each argument state is left by the next tag through AnyResolver. ExecuteParsingLoop
            // sends whitespace tags without a transition, so each non-blank tag moves one argument
            // forward.
            ret.Link(updateTextPointer, updateTextPointerName, "UT PointerName", AnyResolver);
            ret.Link(updateTextPointerName, updateTextInsertOffset, "UT InsertOffset", AnyResolver);
            ret.Link(updateTextInsertOffset, updateTextDeleteLength, "UT DeleteLength", AnyResolver);
            ret.Link(updateTextDeleteLength, updateTextTextToInsert, "UT Text To Insert", AnyResolver);
            ret.Link(updateTextTextToInsert, updateTextTextToInsert, "UT Text To Insert", AnyResolver);
            // Another UPDATETEXT keyword while data is being read starts the next chunk statement
            // directly, without returning to Ready.
            ret.Link(updateTextTextToInsert, updateText, "UpdateText", SQLKeyword.UPDATETEXT); //jump back to UpdateText


            //---------------------------------------
            ret.Link(ready, update, "Update", SQLKeyword.UPDATE);
            ret.Link(update, updateServerName1, "U ServerName1", SQLKeyword.LEFT_SQUARE_BRACKET);
            ret.Link(updateServerName1, updateServerName1, "U ServerName2", AnyResolver);
            ret.Link(updateServerName1, updateServerName2, "U ServerName3", SQLKeyword.RIGHT_SQUARE_BRACKET);
            ret.Link(updateServerName2, updateServerName3, "U ServerName3", SQLKeyword.FULL_STOP);
            ret.Link(updateServerName2, updateSet, "U Set", SQLKeyword.SET);

            ret.Link(updateServerName3, updateDatabaseName1, "U DatabaseName1", SQLKeyword.LEFT_SQUARE_BRACKET);
            ret.Link(updateDatabaseName1, updateDatabaseName1, "U DatabaseName2", AnyResolver);
            ret.Link(updateDatabaseName1, updateDatabaseName2, "U DatabaseName3", SQLKeyword.RIGHT_SQUARE_BRACKET);
            ret.Link(updateDatabaseName2, updateDatabaseName3, "U DatabaseName3", SQLKeyword.FULL_STOP);
            ret.Link(updateDatabaseName2, updateSet, "U Set", SQLKeyword.SET);

            ret.Link(updateDatabaseName3, updateSchemaName1, "U SchemaName1", SQLKeyword.LEFT_SQUARE_BRACKET);
            ret.Link(updateSchemaName1, updateSchemaName1, "U SchemaName2", AnyResolver);
            ret.Link(updateSchemaName1, updateSchemaName2, "U SchemaName3", SQLKeyword.RIGHT_SQUARE_BRACKET);
            ret.Link(updateSchemaName2, updateSchemaName3, "U SchemaName3", SQLKeyword.FULL_STOP);
            ret.Link(updateSchemaName2, updateSet, "U Set", SQLKeyword.SET);

            ret.Link(updateSchemaName3, updateTableName1, "U TableName1", SQLKeyword.LEFT_SQUARE_BRACKET);
            ret.Link(updateTableName1, updateTableName1, "U TableName2", AnyResolver);
            ret.Link(updateTableName1, updateTableName2, "U TableName3", SQLKeyword.RIGHT_SQUARE_BRACKET);
            ret.Link(updateTableName1, updateSet, "U Set", SQLKeyword.SET);

            ret.Link(updateTableName2, updateSet, "U Set", SQLKeyword.SET);

            // The column after SET is recorded like the other name parts. The full stop before
            // WRITE moves to updateWrite, where the handler takes the recorded text as the column
            // name.
            ret.Link(updateSet, updateColumnName1, "U ColumnName1", SQLKeyword.LEFT_SQUARE_BRACKET);
            ret.Link(updateColumnName1, updateColumnName1, "U ColumnName2", AnyResolver);
            ret.Link(updateColumnName1, updateColumnName2, "U ColumnName3", SQLKeyword.RIGHT_SQUARE_BRACKET);
            ret.Link(updateColumnName1, updateWrite, "U Write", SQLKeyword.FULL_STOP);

            ret.Link(updateColumnName2, updateWrite, "U Write", SQLKeyword.FULL_STOP);
            ret.Link(updateWrite, updateBeginWrite, "U Write", SQLKeyword.WRITE);

            ret.Link(updateBeginWrite, beginOfWriteParams, "U Write (", SQLKeyword.LEFT_PARENTHESIS);

            // Every non-blank tag after WRITE( through the first comma belongs to the value
            // argument. Commas then switch to the offset and then to the length, and the closing
            // parenthesis ends the argument list.
            ret.Link(beginOfWriteParams, writeExpression, "U Write Value", WriteExpressionResolver);
            ret.Link(writeExpression, writeExpression, "U Write Value", AnyResolver);
            ret.Link(writeExpression, writeOffset, "Begin Insert Offset", SQLKeyword.COMMA);
            ret.Link(writeOffset, writeOffset, "Insert Offset", AnyResolver);
            ret.Link(writeOffset, writeLength, "Begin Delete Length", SQLKeyword.COMMA);
            ret.Link(writeLength, writeLength, "U Write Delete Length", AnyResolver);
            ret.Link(writeLength, endOfWriteParams, "U Write )", SQLKeyword.RIGHT_PARENTHESIS);

            //---------------------------------------
            ret.Start();

            //---------------------------------------
            return ret;
        }

        /// <summary>
        /// This method extract all parameter of VALUES after the current starting character.
        /// </summary>
        /// <param name="text">The text starting from the next character after '('.</param>
        /// <returns>Returns empty string array if the calling parameter input text is empty or value after extraction is empty.</returns>
        public static string[] ExtractExpression(string text)
        {
            // Scans text one character at a time, starting after an opening parenthesis, and stops
            // at the matching closing one. It returns two entries: the consumed text up to and
            // including that parenthesis, and the rest. Worked example: for a,(b)c) rest, the
            // nested call returns b) and c) rest, and the outer call returns a,(b)c) and " rest".
            if (text == null) throw new ArgumentNullException("The input text is missing.");

            List<string> ret = new List<string>();

            StringBuilder sb = new StringBuilder();

            // True while inside a quoted literal. Parentheses there are plain characters, so '('
            // inside a string neither nests nor closes.
            bool isActiveNVarCharTerm = false;
            while (string.IsNullOrEmpty(text) == false)
            {
                string tag = text.Substring(0, 1);
                text = text.Substring(1);

                // A nested group is handled recursively, and text continues with the remainder the
                // nested call returned. When the nested call finds no closing parenthesis it
                // returns nothing, text is left unchanged, and this loop walks those characters
                // itself.
                if (tag == "(" && isActiveNVarCharTerm == false)
                {
                    sb.Append(tag);

                    string[] input = ExtractExpression(text);

                    if (input.Any())
                    {
                        sb.Append(input[0]);
                        if (input.Length > 1)
                        {
                            text = input[1];
                        }
                    }
                }
                else if (tag == ")" && isActiveNVarCharTerm == false)
                {
                    // The matching closing parenthesis ends this level. The remaining text is
                    // returned so the caller can continue after it.
                    sb.Append(tag);
                    ret.Add(sb.ToString());
                    ret.Add(text);
                    break;
                }
                else if (tag == "'")
                {
                    // An apostrophe inside a literal that is directly followed by another
                    // apostrophe is an escaped quote. Both are kept and the second is consumed.
                    // Any other apostrophe inside a literal closes it. For 'it''s', the literal
                    // stays open after it and closes only at the final quote.
                    sb.Append(tag);
                    if (isActiveNVarCharTerm)
                    {
                        bool isResetCharActive = true;
                        if (string.IsNullOrEmpty(text) == false)
                        {
                            isResetCharActive = text.Substring(0, 1) != "'";
                        }

                        if (isResetCharActive)
                        {
                            isActiveNVarCharTerm = false;
                        }
                        else
                        {
                            sb.Append("'");

                            text = text.Substring(1);
                        }
                    }
                    else
                    {
                        isActiveNVarCharTerm = true;
                    }
                }
                else
                {
                    sb.Append(tag);
                }
            }

            // The list is empty when the text runs out before a closing parenthesis. Callers check
            // Any() before indexing, and then fall back to scanning the characters themselves.
            return ret.ToArray();
        }

        /// <summary>
        /// This method extract all Values of INSERT SQL Statements.
        /// </summary>
        /// <remarks>This method is a customized implementation of ExtracExpression(string text) method for parsing of expression from the VALUES part of the INSERT SQL Statement.</remarks>
        /// <param name="values">The values from VALUES section of INSERT SQL Statement.</param>
        /// <returns>Returns the extracted values from the input StringBuilder object.</returns>
        private string[] ExtractValues(StringBuilder values)
        {
            // Splits the raw VALUES text of one row into single value texts. It splits on commas
            // outside quotes. A parenthesised group is taken whole through ExtractExpression, so
            // CONVERT(varbinary(72), '...', 2) stays one value even though it contains commas.
            List<string> ret = new List<string>();

            string text = values.ToString();
            StringBuilder sb = new StringBuilder();

            bool isActiveNVarCharTerm = false;
            StringBuilder record = new StringBuilder();
            while (string.IsNullOrEmpty(text) == false)
            {
                string tag = text.Substring(0, 1);
                text = text.Substring(1);
                record.Append(tag);

                if (tag == "(" && isActiveNVarCharTerm == false)
                {
                    // The group is appended to the text before it, and the value is flushed right
                    // after the group. A comma that follows then finds sb empty and adds nothing.
                    sb.Append(tag);

                    string[] input = ExtractExpression(text);

                    if (input.Any())
                    {
                        sb.Append(input[0]);
                        if (input.Length > 1)
                        {
                            text = input[1];
                        }
                    }

                    if (string.IsNullOrWhiteSpace(sb.ToString()) == false)
                    {
                        ret.Add(sb.ToString());
                        sb.Clear();
                    }
                }
                else if (tag == "," && isActiveNVarCharTerm == false)
                {
                    // Blank text between commas is not added. 1,,2 and 1, ,2 both give two values,
                    // which then fail the column count check if the table expects three.
                    if (string.IsNullOrWhiteSpace(sb.ToString()) == false)
                    {
                        ret.Add(sb.ToString());
                        sb.Clear();
                    }
                }
                else if (tag == "'")
                {
                    sb.Append(tag);
                    if (isActiveNVarCharTerm)
                    {
                        bool isResetCharActive = true;
                        if (string.IsNullOrEmpty(text) == false)
                        {
                            isResetCharActive = text.Substring(0, 1) != "'";
                        }

                        if (isResetCharActive)
                        {
                            isActiveNVarCharTerm = false;
                        }
                        else
                        {
                            sb.Append("'");

                            text = text.Substring(1);
                        }
                    }
                    else
                    {
                        isActiveNVarCharTerm = true;
                    }
                }
                else
                {
                    sb.Append(tag);
                }
            }

            // Whatever follows the last comma becomes the final value. Leading spaces are kept
            // here and removed later, when the value is stored in m_Columns.
            if (string.IsNullOrEmpty(sb.ToString()) == false)
            {
                ret.Add(sb.ToString());
            }

            for(int i = 0; i < ret.Count; i++)
            {
                // The rule looks only at how many quote positions Helpers.IndexOfAll reports. Only
                // when that number is above two and odd is each non-overlapping '' pair reduced to
                // one quote. A literal like 'it''s' has four and is passed to the evaluator
                // unchanged.
                if(Helpers.IndexOfAll(ret[i], "'", 0).Count() > 2 && Helpers.IndexOfAll(ret[i], "'", 0).Count() % 2 != 0 )
                {
                    ret[i] = ret[i].Replace("''", "'");
                }
            }

            return ret.ToArray();
        }

        /// <summary>
        /// Runs on every state change of the full parser. It records name parts and values in the
        /// recording states, builds CurrentRecord when a VALUES row closes, and gathers UPDATETEXT
        /// and UPDATE .WRITE arguments into BLOB chunk files. A ParserException from any step is
        /// reported through RaiseError and parsing goes on. Other exceptions, such as
        /// NotSupportedException from the recorder switch, leave through the transition call to the
        /// caller of Read.
        /// </summary>
        private void m_StateMachine_StateChangedHandler(object sender, StateChangedEventArgs e)
        {
            try
            {
                var sm = sender as StateMachine;

                // A null current element means no link matched the tag. Only an error is raised,
                // and the record being built is neither cleared nor finished.
                if (sm.Current == null)
                {
                    RaiseError(m_row + 1, m_column + 1, string.Format("Parsing record in file '{0}' failed on record ({1}). Error: The State machine is in the ERROR state. The Tag on input is not recognized or supported.", Path.GetFileName(m_FileName), m_CurrentRecordNumber));
                }
                else
                {

                    // m_column already points just past the tag, so subtracting the keyword length
                    // gives its start. For example, INSERT at the start of a line leaves m_column
                    // at 6, and the stored insert column is 0.
                    if ((SQLState)sm.Current.Value == SQLState.INSERT && e.SourceText.ToUpper() == "INSERT")
                    {
                        m_CurrentInsertRow = m_row;
                        m_CurrentInsertColumn = m_column - "INSERT".Length;
                    }


                    // Only elements whose UserData is a Marker take part in recording. VALUES,
                    // UPDATE WRITE and the other plain elements skip the switch below.
                    if (sm.Current.UserData != null && sm.Current.UserData is Marker)
                    {
                        var marker = (Marker)sm.Current.UserData;

                        // The recorder is cleared only on the switch into recording. Later steps
                        // rely on the Clear calls that follow each push onto m_TableOrView.
                        if (m_RecordingState != Marker.BeginRecording)
                        {
                            if ((marker & Marker.BeginRecording) == Marker.BeginRecording)
                            {
                                m_RecordingState = Marker.BeginRecording;

                                m_Recorder.Clear();
                            }
                        }

                        if (m_RecordingState == Marker.BeginRecording)
                        {
                            // Each case group stands for one name level across the INSERT,
                            // UPDATETEXT and UPDATE paths. Entering a group from a state outside
                            // it pushes the previous part and starts a new one. The WRITE argument
                            // states fall through here with nothing to do, because their text is
                            // collected further below.
                            switch (sm.Current.ID)
                            {
                                case 114:
                                    break;
                                case 115:
                                    break;
                                case 116:
                                    break;

                                // The first name part has no earlier part to push, so its text is
                                // only appended. The full stop tag that follows is appended too,
                                // which is why every pop later trims a trailing dot.
                                case 22:
                                case 23:
                                case 24:
                                case 51:
                                case 52:
                                case 53:
                                case 80:
                                case 84:
                                case 91:
                                case 92:
                                case 93:

                                    m_Recorder.Append(SQLParserHelpers.GetStringNameValue(e, false));

                                    break;

                                case 25:
                                case 26:
                                case 27:
                                case 54:
                                case 55:
                                case 56:
                                case 81:
                                case 85:
                                case 95:
                                case 96:
                                case 97:

                                    // The push happens only when the previous element is not one
                                    // of this group's IDs. Staying inside the group, for example
                                    // from inside the brackets to after the closing bracket, keeps
                                    // appending to the same part. Example: for [srv].[db], srv. is
                                    // pushed when [ moves into the database states.
                                    if ((new int[] { 25, 26, 27, 81, 54, 55, 56, 85, 95, 96, 97 }).Any(a => a == sm.Previous.ID) == false)
                                    {
                                        m_TableOrView.Push(m_Recorder.ToString().Trim());
                                        m_Recorder.Clear();
                                    }

                                    m_Recorder.Append(SQLParserHelpers.GetStringNameValue(e, false));

                                    break;
                                case 28:
                                case 29:
                                case 30:
                                case 57:
                                case 58:
                                case 59:
                                case 82:
                                case 86:
                                case 99:
                                case 100:
                                case 101:
                                    if ((new int[] { 28, 29, 30, 82, 57, 58, 59, 86, 99, 100, 101 }).Any(a => a == sm.Previous.ID) == false)
                                    {
                                        m_TableOrView.Push(m_Recorder.ToString());
                                        m_Recorder.Clear();
                                    }

                                    m_Recorder.Append(SQLParserHelpers.GetStringNameValue(e, false));

                                    break;

                                case 31:
                                case 32:
                                case 33:
                                case 61:
                                case 62:
                                case 83:
                                case 87:
                                case 103:
                                case 104:
                                    if ((new int[] { 31, 32, 33, 83, 61, 62, 87, 103, 104 }).Any(a => a == sm.Previous.ID) == false)
                                    {
                                        m_TableOrView.Push(m_Recorder.ToString().Trim());
                                        m_Recorder.Clear();
                                    }

                                    m_Recorder.Append(SQLParserHelpers.GetStringNameValue(e, false));

                                    break;

                                case 63:
                                case 64:
                                case 65:
                                case 88:
                                case 107:
                                case 108:
                                case 109:

                                    if ((new int[] { 63, 64, 65, 88, 107, 108, 109 }).Any(a => a == sm.Previous.ID) == false)
                                    {
                                        m_TableOrView.Push(m_Recorder.ToString().Trim());
                                        m_Recorder.Clear();
                                    }

                                    // Column parts are appended through GetStringValue on the
                                    // event conditions and trimmed, instead of GetStringNameValue
                                    // as for the other name levels.
                                    m_Recorder.Append(SQLParserHelpers.GetStringValue(e.Conditions, true).Trim());

                                    break;

                                case 66:
                                case 67:
                                    if ((new int[] { 66, 67 }).Any(a => a == sm.Previous.ID) == false)
                                    {
                                        // Entering the pointer states pushes the column recorded
                                        // before them. At the end of an UPDATETEXT statement, the
                                        // top of the stack is therefore the column name.
                                        m_TableOrView.Push(m_Recorder.ToString());
                                        m_Recorder.Clear();
                                    }

                                    m_Recorder.Append(SQLParserHelpers.GetStringValue(e.Conditions, true).Trim());

                                    break;

                                // On entering the column list, the table name is pushed. Column
                                // tags then go to m_ColumnsList rather than the recorder, so the
                                // recorder keeps nothing from the list.
                                case 34:
                                case 35:
                                case 36:
                                    if ((new int[] { 34, 35, 36 }).Any(a => a == sm.Previous.ID) == false)
                                    {
                                        m_TableOrView.Push(m_Recorder.ToString().Trim());
                                        m_Recorder.Clear();
                                    }

                                    m_ColumnsList.Append(SQLParserHelpers.GetStringValue(e.Conditions, false));
                                    break;

                                // The offset, length and data arguments of UPDATETEXT are read
                                // from the event conditions in the BLOB branches below. The
                                // recorder is only emptied here.
                                case 68:
                                    m_Recorder.Clear();
                                    break;
                                case 69:
                                    m_Recorder.Clear();
                                    break;
                                case 70:

                                    m_Recorder.Clear();
                                    break;

                                case 39:
                                case 40:
                                    // When a row starts without a column list, the table name is
                                    // still in the recorder. It is pushed here so that the pop
                                    // order stays the same as for statements that list their
                                    // columns.
                                    if (string.IsNullOrWhiteSpace(m_Recorder.ToString()) == false)
                                    {
                                        m_TableOrView.Push(m_Recorder.ToString());
                                        m_Recorder.Clear();
                                    }

                                    string nextValue = null;

                                    // An apostrophe or N' prefix tag sets the text flag. While it
                                    // is set, the raw source text is appended, which keeps the
                                    // spacing and case inside string literals. Otherwise the
                                    // condition values joined by GetStringValue are appended.
                                    if (m_IsTextSectionStarted)
                                    {
                                        if (e.Conditions[0] is SQLKeyword &&
                                            ((SQLKeyword)e.Conditions[0] == SQLKeyword.PREFIX_UNICODE_STRING
                                            || (SQLKeyword)e.Conditions[0] == SQLKeyword.APOSTROPHE))
                                        {
                                            m_IsTextSectionStarted = false;
                                        }
                                    }

                                    if (e.Conditions[0] is SQLKeyword &&
                                        ((SQLKeyword)e.Conditions[0] == SQLKeyword.PREFIX_UNICODE_STRING
                                        || (SQLKeyword)e.Conditions[0] == SQLKeyword.APOSTROPHE))
                                    {
                                        m_IsTextSectionStarted = true;
                                    }

                                    if (m_IsTextSectionStarted)
                                    {
                                        nextValue = e.SourceText;
                                    }
                                    else
                                    {
                                        nextValue = SQLParserHelpers.GetStringValue(e.Conditions, true);
                                    }

                                    // The first tag after VALUES is the row's opening parenthesis.
                                    // Its ( is stripped so that m_ValuesList holds only the
                                    // values. The closing parenthesis is never recorded, because
                                    // that transition lands on VALUES, which has no Marker.
                                    if (sm.Previous.Name.ToUpper().Trim().StartsWith("VALUES"))
                                    {
                                        if(string.IsNullOrWhiteSpace(nextValue) == false)
                                        {
                                            if(nextValue.StartsWith("("))
                                            {
                                                nextValue = nextValue.TrimStart("(".ToCharArray());
                                            }
                                        }
                                    }

                                    m_ValuesList.Append(nextValue);

                                    break;



                                // Any element that has a Marker but an ID missing from the cases
                                // above ends here. The exception is not a ParserException, so the
                                // catch at the end of the handler does not report it and it leaves
                                // Read.
                                default:
                                    throw new NotSupportedException("Recorder value is not matched.");
                            }
                        }
                    }

                    Helpers.LogDebug(string.Format("    Status: {0} => ({1})", e.Status.ToString(), sm.Current));

                    switch (e.Status)
                    {
                        case StateMachineStatus.None:
                            Helpers.LogDebug(string.Format("### NONE     ###"));

                            break;
                        // An accepted state leaves a placeholder record with table NONE and no
                        // columns in m_CurrentRecord. A record built below replaces it, and Read
                        // treats any non-null record as a result.
                        case StateMachineStatus.Accepted:
                            Helpers.LogInfo(string.Format("### ACCEPTED ###"));

                            m_CurrentRecord = new SQLInsertStatement("", "", "", "NONE", null, m_FileName, m_CurrentInsertRow, m_CurrentInsertColumn);

                            break;
                        case StateMachineStatus.Error:
                            Helpers.LogError(string.Format("### ERROR    ###"));

                            break;
                    }

                    if (sm.Current != null)
                    {
                        // The pop from Expression back to VALUES marks one complete row. A
                        // statement with several rows goes through this block once per row, and
                        // each pass builds a new record from the same name stack state.
                        if (sm.Current.Name == "VALUES" && sm.Previous != null && sm.Previous.Name == "Expression")
                        {
                            try
                            {
                                Helpers.LogInfo(string.Format("### INSERT ACCEPTED ###"));
                                m_CurrentRecordNumber++;

                                // The counter is capped when a count exists. With m_TotalRecords
                                // at 10, an eleventh row still reports 10. With -1, nothing is
                                // counted and the cap does not apply.
                                m_CurrentRecordNumber = m_TotalRecords > -1 ? ((m_CurrentRecordNumber > m_TotalRecords ? m_TotalRecords : m_CurrentRecordNumber)) : m_CurrentRecordNumber;

                                // Parts are popped from the right. For [srv].[db].[dbo].[T], the
                                // first pop gives the table, then the schema, database and server.
                                // A fifth part throws. Parts missing on the left keep the empty
                                // values they were reset to after the previous statement.
                                int stackPointer = 0;
                                while (m_TableOrView.Count > 0)
                                {
                                    switch (stackPointer)
                                    {
                                        case 0: m_TableName = m_TableOrView.Pop().Trim().TrimEnd('.'); break;
                                        case 1: m_SchemaName = m_TableOrView.Pop().Trim().TrimEnd('.'); break;
                                        case 2: m_DatabaseName = m_TableOrView.Pop().Trim().TrimEnd('.'); break;
                                        case 3: m_ServerName = m_TableOrView.Pop().Trim().TrimEnd('.'); break;
                                        default: throw new ParserException("Invalid Table or View name. ");
                                    }
                                    stackPointer++;
                                }

                                SelsaRen.Common.Scripting.SqlTable table = null;
                                // With a schema, the table is looked up by schema and name;
                                // without one, the schema argument is null. Brackets and spaces
                                // are stripped only for the lookup, and the bracketed forms stay
                                // in the fields.
                                if (m_Scripter != null)
                                {
                                    SelsaRen.Common.Scripting.ISqlObject sqlObject = null;
                                    if (string.IsNullOrWhiteSpace(m_SchemaName) == false)
                                    {
                                        sqlObject = m_Scripter.GetObject(SelsaRen.Common.Scripting.SqlObjClass.Table,
                                            m_SchemaName.Trim().TrimStart('[').TrimEnd(']').Trim(),
                                            m_TableName.Trim().TrimStart('[').TrimEnd(']').Trim());
                                    }
                                    else
                                    {
                                        sqlObject = m_Scripter.GetObject(SelsaRen.Common.Scripting.SqlObjClass.Table, null,
                                            m_TableName.Trim().TrimStart('[').TrimEnd(']').Trim());
                                    }
                                    if (sqlObject != null)
                                    {
                                        table = sqlObject as SelsaRen.Common.Scripting.SqlTable;

                                    }

                                    // A table the scripter does not know aborts the row with a
                                    // ParserException. The handler reports it, and the finally
                                    // block below still clears every buffer and resets the
                                    // machine.
                                    if (table == null)
                                    {
                                        throw new ParserException(string.Format("The SQL Table '{0}' is missing from the source data structure file.", m_TableName));
                                    }
                                }
                                else
                                {
                                    m_CurrentRecord = null;
                                    throw new ParserException("The scripter is not initialized !");
                                }

                                // Splitting on commas and trimming the parentheses gives one name
                                // per entry. A statement without a column list yields a single
                                // blank entry, which the check below turns into an empty list.
                                var tableColumns = m_ColumnsList.ToString().Split(',')
                                                                .Select(s => s.Trim().TrimStart('(').TrimEnd(')')).ToArray();

                                // Without an explicit list, the table's columns are used in the
                                // order the scripter returns them. The values must then appear in
                                // that order and their number must match exactly.
                                if(tableColumns.All(a => string.IsNullOrWhiteSpace(a)))
                                {
                                    tableColumns = new string[] { };
                                }

                                string[] tableValues = ExtractValues(m_ValuesList);

                                int colNums = tableColumns.Count();

                                // An explicit column list must give one value per column. For
                                // example, ([A],[B]) with VALUES (1,2,3) fails here before any
                                // value is converted.
                                if (colNums > 0 && colNums != tableValues.Count())
                                {
                                    throw new ParserException(string.Format("The number of Columns and number of Values in the INSERT statement does not match !"));
                                }

                                // Example: a table with three columns and VALUES (1,'a') takes all
                                // three names and then fails the next count check, because two
                                // values are given.
                                if (colNums == 0)
                                {
                                    tableColumns = table.Columns.Cast<SelsaRen.Common.Scripting.SqlColumn>().Select(s => s.Name).ToArray();
                                }

                                colNums = tableColumns.Count();

                                if (colNums != tableValues.Count())
                                {
                                    throw new ParserException(string.Format("The number of Columns and number of Values in the INSERT statement does not match !"));
                                }

                                //Create column dictionary
                                for (int i = 0; i < tableColumns.Count(); i++)
                                {
                                    // Columns and values are paired by position. The value text is
                                    // trimmed but still holds quotes, CONVERT calls and the like,
                                    // which the evaluator resolves below.
                                    m_Columns[tableColumns[i]] = tableValues[i].Trim();
                                }

                                //Parse Expression and create Database engine object
                                List<SQLTableColumn> targetTableColumns = new List<SQLTableColumn>();
                                foreach (string key in m_Columns.Keys)
                                {
                                    // The script's bracketed name is stripped of its brackets and
                                    // compared without regard to case. The record then uses this
                                    // bare name as the column name.
                                    string bareColumnName = key.Trim().TrimStart('[').TrimEnd(']');

                                    SelsaRen.Common.Scripting.SqlColumn column = table.Columns.Cast<SelsaRen.Common.Scripting.SqlColumn>()
                                                        .Where(w => string.Compare(w.Name, bareColumnName, true) == 0).FirstOrDefault();

                                    if (column == null)
                                    {
                                        throw new ParserException(string.Format("The SQL Column '{0}' is missing from the table {1}.", bareColumnName, m_TableName));
                                    }

                                    string unTouchedValue = m_Columns[key];

                                    try
                                    {
                                        // The untouched text is kept for the record and for error
                                        // messages, while the evaluated value goes on to type
                                        // conversion.
                                        var columnValue = m_Evaluator.Evaluate(unTouchedValue);

                                        Type columnType = typeof(string);
                                        object columnNativeValue = null;
                                        string columnLength;

                                        // The native type ID must be found in both lookup tables:
                                        // one gives the .NET type, the other the SQL type name
                                        // used to pick the conversion keyword. A type missing from
                                        // either aborts the row.
                                        var sqlTypeInfo = (SQLNativeTypes)column.NativeTypeId;

                                        if (SQLParserHelpers.SQLTypeConversionTable.TryGetValue(sqlTypeInfo, out columnType) == false)
                                            throw new ParserException(string.Format("Unsupported or not recognized Native data type. ({0}) ", sqlTypeInfo.ToString()));

                                        SQLKeyword sqlTypeKeyword;
                                        string sqlColumnType = "";
                                        if (SQLParserHelpers.SQLTypeToNameTable.TryGetValue(sqlTypeInfo, out sqlColumnType) == false)
                                            throw new ParserException(string.Format("Unsupported or not recognized SQL Name from Native Type. ({0}) ", sqlTypeInfo.ToString()));

                                        var columnSQLTypeName = column.NativeTypeName;


                                        // CLR columns get their .NET type from the user type. Only
                                        // hierarchyid, geometry and geography are accepted, and
                                        // any other user type aborts the row.
                                        if (sqlTypeInfo == SQLNativeTypes.Clr)
                                        {
                                            switch ((SQLUserTypes)column.UserTypeId)
                                            {
                                                case SQLUserTypes.Hierarchyid:
                                                    columnType = typeof(Microsoft.SqlServer.Types.SqlHierarchyId);
                                                    break;
                                                case SQLUserTypes.Geometry:
                                                    columnType = typeof(Microsoft.SqlServer.Types.SqlGeometry);
                                                    break;
                                                case SQLUserTypes.Geography:
                                                    columnType = typeof(Microsoft.SqlServer.Types.SqlGeography);
                                                    break;
                                                default:
                                                    throw new ParserException(string.Format("Unsupported or not recognized SQL User Type. ({0}-{1}) ", column.UserTypeId, column.UserTypeName));
                                            }

                                            sqlColumnType = column.NativeTypeName.Trim().TrimStart('[').TrimEnd(']');
                                            columnSQLTypeName = column.NativeTypeName;

                                            // A binary constant for a CLR column gets a 0x prefix
                                            // when the evaluator returned the hex text without
                                            // one. For example, 1A2B becomes 0x1A2B before
                                            // conversion.
                                            if (m_Evaluator.State == SQLState.BINARY_CONSTANT)
                                            {
                                                string strVal = columnValue as string;
                                                if (strVal.StartsWith("0x") == false)
                                                {
                                                    columnValue = string.Format("0x{0}", strVal);
                                                }
                                            }
                                        }


                                        // GetDataType returns a length, but the line below
                                        // replaces it with the length stored in the column
                                        // definition.
                                        sqlTypeKeyword = SQLParserHelpers.GetDataType(sqlColumnType, out columnLength);

                                        columnLength = string.Format("{0}", column.Length);

                                        //nvarchar and nchar lengths are stored in bytes
                                        if (column.NativeTypeId == (int)SQLNativeTypes.Nvarchar || column.NativeTypeId == (int)SQLNativeTypes.Nchar)
                                        {
                                            // nvarchar and nchar lengths are halved to characters,
                                            // except for -1, which stands for max and is kept.
                                            // Example: a stored length of 100 becomes 50.
                                            if (column.Length != -1)
                                            {
                                                columnLength = string.Format("{0}", column.Length / 2);
                                            }
                                        }

                                        // ConvertValue turns the evaluated value into the column's
                                        // native value. Every failure in this block, including a
                                        // None keyword, is rethrown below as a ParserException
                                        // naming the raw value and the type.
                                        if (sqlTypeKeyword != SQLKeyword.None)
                                        {
                                            columnNativeValue = SQLParserHelpers.ConvertValue(columnValue, sqlTypeKeyword, columnLength, null);

                                            var tableCol = new SQLTableColumn(bareColumnName, columnType, columnSQLTypeName, unTouchedValue, columnNativeValue);

                                            targetTableColumns.Add(tableCol);
                                        }
                                        else
                                        {
                                            throw new Exception(string.Format("The native data type {0} ({1}) is not supported !", sqlTypeInfo, sqlColumnType));
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // The row number here is the zero-based m_row. RaiseError,
                                        // which reports this message, adds its own one-based line
                                        // and column.
                                        throw new ParserException(string.Format("Cannot convert '{0}' value to {1} type. Line: {2}, Error: {3}", unTouchedValue, column.NativeTypeName, m_row, ex.Message));
                                    }
                                }

                                // Setting the accepted flag makes ExecuteParsingLoop stop after
                                // the current tag, so Read returns this record before any later
                                // statement is parsed.
                                m_CurrentRecord = new SQLInsertStatement(m_ServerName, m_DatabaseName, m_SchemaName, m_TableName, targetTableColumns.ToArray(), m_FileName, m_CurrentInsertRow, m_CurrentInsertColumn);
                                m_IsSQLInsertAccepted = true;
                            }

                            finally
                            {
                                m_ColumnsList.Clear();
                                m_ValuesList.Clear();
                                // The collected text and names are cleared whether the row
                                // succeeded or failed. The machine is reset or only sent back to
                                // its start state, depending on whether its stack is empty.
                                if (sm.IsMemoryEmpty())
                                {
                                    sm.Reset();
                                }
                                else
                                {
                                    sm.JumpToStartState();
                                }

                                m_Columns.Clear();
                                m_TableName = "";
                                m_SchemaName = "";
                                m_DatabaseName = "";
                                m_ServerName = "";
                            }
                        }

                        //START BLOB DATA HANDLING
                        //######################################################################################
                        //Blob Variable Initialization Parsing States :: START #################################
                        //######################################################################################
                        else if (sm.Current != null && (SQLState)sm.Current.Value == SQLState.DEST_TEXT_POINTER_NAME &&
                            sm.Previous != null && (SQLState)sm.Previous.Value == SQLState.DEST_TEXT_POINTER &&
                            e.Conditions.Any() == true)
                        {
                            // The first non-whitespace tag after the pointer keyword is stored
                            // once as a variable with a null value. It takes position 0 in
                            // m_Variables, ahead of the offset, length and data entries.
                            var prevVal = m_Variables.Where(w => w.Name == e.Conditions[0].ToString()).Any();

                            if (prevVal == false)
                            {
                                if ((e.Conditions[0] is SQLKeyword && (SQLKeyword)e.Conditions[0] == SQLKeyword.WHITESPACE) == false)
                                {
                                    m_Variables.Add(new SQLVariable() { Name = e.Conditions[0].ToString(), SourceText = e.SourceText, Value = null });
                                }
                            }
                        }
                        else if (sm.Current != null && (SQLState)sm.Current.Value == SQLState.INSERT_OFFSET &&
                                 sm.Previous != null && (SQLState)sm.Previous.Value == SQLState.DEST_TEXT_POINTER_NAME)
                        {
                            // The insert offset and delete length are stored only when no entry
                            // with the same name exists. This relies on m_Variables having been
                            // cleared after the previous chunk.
                            var prevVal = m_Variables.Where(w => w.Name == SQLState.INSERT_OFFSET.ToString()).Any();

                            if (prevVal == false)
                            {
                                m_Variables.Add(new SQLVariable() { Name = SQLState.INSERT_OFFSET.ToString(), SourceText = e.SourceText, Value = e.Conditions[0].ToString() });
                            }
                        }
                        else if (sm.Current != null && (SQLState)sm.Current.Value == SQLState.DELETE_LENGTH &&
                                 sm.Previous != null && (SQLState)sm.Previous.Value == SQLState.INSERT_OFFSET)
                        {
                            var prevVal = m_Variables.Where(w => w.Name == SQLState.DELETE_LENGTH.ToString()).Any();

                            if (prevVal == false)
                            {
                                m_Variables.Add(new SQLVariable() { Name = SQLState.DELETE_LENGTH.ToString(), SourceText = e.SourceText, Value = e.Conditions[0].ToString() });
                            }
                        }
                        else if (sm.Current != null && (SQLState)sm.Current.Value == SQLState.TEXT_TO_INSERT &&
                                 sm.Previous != null && (SQLState)sm.Previous.Value == SQLState.DELETE_LENGTH &&
                                 e.Conditions.Any() == true)
                        {
                            // The first tag of the data decides how its end is recognised. An
                            // apostrophe or N' prefix starts a string, and the binary prefix
                            // starts a binary constant. Any other first tag leaves the text flag
                            // as it was.
                            if (e.Conditions[0] is SQLKeyword
                                && ((SQLKeyword)e.Conditions[0] == SQLKeyword.PREFIX_UNICODE_STRING))
                            {
                                m_IsTextSectionStarted = true;
                                m_TextSectionStartedCondition = SQLKeyword.PREFIX_UNICODE_STRING;
                            }
                            else if (e.Conditions[0] is SQLKeyword
                                && ((SQLKeyword)e.Conditions[0] == SQLKeyword.APOSTROPHE))
                            {
                                m_IsTextSectionStarted = true;
                                m_TextSectionStartedCondition = SQLKeyword.APOSTROPHE;
                            }
                            else if (e.Conditions[0] is SQLKeyword
                                && ((SQLKeyword)e.Conditions[0] == SQLKeyword.PREFIX_BINARY_CONSTANT))
                            {
                                m_IsTextSectionStarted = true;
                                m_TextSectionStartedCondition = SQLKeyword.PREFIX_BINARY_CONSTANT;
                            }
                            else
                            {
                                m_TextSectionStartedCondition = SQLKeyword.Any;
                            }
                        }
                        else
                        {
                            // While data is being read, this block runs on each further data tag,
                            // and also on the step that leaves the data state. That step can be,
                            // for example, a following UPDATETEXT keyword.
                            if (m_IsTextSectionStarted)
                            {
                                if ((sm.Current != null
                                        && (SQLState)sm.Current.Value == SQLState.TEXT_TO_INSERT
                                        && sm.Previous != null
                                        && (SQLState)sm.Previous.Value == SQLState.TEXT_TO_INSERT
                                        && e.Conditions.Any() == true)
                                    || (sm.Current != null
                                        && (SQLState)sm.Current.Value != SQLState.TEXT_TO_INSERT
                                        && sm.Previous != null
                                        && (SQLState)sm.Previous.Value == SQLState.TEXT_TO_INSERT))
                                {
                                    // The data ends when the tag has no conditions, when a string
                                    // is closed by an apostrophe tag, or when a binary constant
                                    // meets a tag that is not a plain string. All other tags are
                                    // appended to the INSERTED_DATA entry in the else branch.
                                    if (e.Conditions.Length == 0
                                        || (
                                              (m_TextSectionStartedCondition == SQLKeyword.PREFIX_UNICODE_STRING
                                                || m_TextSectionStartedCondition == SQLKeyword.APOSTROPHE
                                               )
                                            &&
                                               (e.Conditions[0] is SQLKeyword
                                                && (SQLKeyword)e.Conditions[0] == SQLKeyword.APOSTROPHE)
                                           )
                                        || (
                                            m_TextSectionStartedCondition == SQLKeyword.PREFIX_BINARY_CONSTANT
                                               && e.Conditions[0] is string == false
                                           )
                                       )
                                    {
                                        try
                                        {
                                            // The stacked parts are popped from the right: column,
                                            // then table, schema, database and server. At the same
                                            // time they are joined into fullColumnName. For
                                            // example, pushes of [db], [dbo], [T] and [F] give
                                            // [db].[dbo].[T].[F].
                                            m_Recorder.Clear();
                                            string fullColumnName = "";
                                            //After processing the blob value, Look Up the table and columns
                                            //Lookup the column
                                            int stackPointer = 0;
                                            while (m_TableOrView.Count > 0)
                                            {
                                                var recVal = m_TableOrView.Pop().Trim().TrimEnd('.');
                                                switch (stackPointer)
                                                {
                                                    case 0: m_ColumnName = recVal; break;
                                                    case 1: m_TableName = recVal; break;
                                                    case 2: m_SchemaName = recVal; break;
                                                    case 3: m_DatabaseName = recVal; break;
                                                    case 4: m_ServerName = recVal; break;
                                                    default: throw new ParserException("Invalid Full or Partial Column name. ");
                                                }

                                                if (stackPointer == 0)
                                                {
                                                    fullColumnName = recVal;
                                                }
                                                else
                                                {
                                                    fullColumnName = string.Format("{0}.{1}", recVal, fullColumnName);
                                                }

                                                stackPointer++;
                                            }

                                            // m_Variables is read by position. Entry 0 is the
                                            // pointer, whose value is null, and entries 1 to 3 are
                                            // the insert offset, the delete length and the
                                            // accumulated data. So OffsetDelete carries the insert
                                            // offset and OffsetLength the delete length into
                                            // CreateDataFileChunk.
                                            var chunkCoordinates = new
                                            {
                                                OffsetInsert = (string)m_Variables[0].Value,
                                                OffsetDelete = (string)m_Variables[1].Value,
                                                OffsetLength = (string)m_Variables[2].Value,
                                                InsertValue = (string)m_Variables[3].Value
                                            };


                                            // A chunk can only belong to the record of an earlier
                                            // INSERT. Without one, the statement is reported and
                                            // skipped.
                                            if (m_CurrentRecord == null)
                                            {
                                                throw new ParserException(string.Format("The INSERT SQL statement related to the UPDATETEXT statement near row: {0}, col: {1} is missing. Parsing of BLOB field failed.", m_row + 1, m_column + 1));
                                            }

                                            var tableName = m_CurrentRecord.GetFullTableName();

                                            // The column is found by comparing, as ordinal
                                            // strings, fullColumnName with the text of
                                            // GetFullTableName followed by .[name]. The UPDATETEXT
                                            // target must therefore be written with the same parts
                                            // and brackets as that full table name.
                                            var tableCol = m_CurrentRecord.Columns.Where(w => string.Format("{0}.[{1}]", tableName, w.Name.Replace("[", "").Replace("]", "")) == fullColumnName).FirstOrDefault();
                                            if (tableCol != null)
                                            {
                                                // Binary data written without its 0x prefix gets
                                                // one, so that every binary chunk reaches
                                                // CreateDataFileChunk in the same form.
                                                if (this.m_TextSectionStartedCondition == SQLKeyword.PREFIX_BINARY_CONSTANT &&
                                                    chunkCoordinates.InsertValue.StartsWith("0x") == false)
                                                {
                                                    tableCol.CreateDataFileChunk(BLOBTemporaryDirectory, "0x" + chunkCoordinates.InsertValue, chunkCoordinates.OffsetDelete, chunkCoordinates.OffsetLength);
                                                }
                                                else
                                                {
                                                    tableCol.CreateDataFileChunk(BLOBTemporaryDirectory, chunkCoordinates.InsertValue, chunkCoordinates.OffsetDelete, chunkCoordinates.OffsetLength);
                                                }
                                                // Clearing the variables after each chunk lets the
                                                // next UPDATETEXT statement fill positions 0 to 3
                                                // again from the start.
                                                m_Variables.Clear();

                                                m_ValuesList.Clear();
                                            }
                                            else
                                            {
                                                throw new ParserException(string.Format("The column '{0}' is missing. Parsing of BLOB field failed.", fullColumnName));
                                            }
                                        }
                                        finally
                                        {
                                            m_IsTextSectionStarted = false;
                                            m_TextSectionStartedCondition = SQLKeyword.Any;
                                            m_Columns.Clear();
                                            m_ColumnName = "";
                                            m_TableName = "";
                                            m_SchemaName = "";
                                            m_DatabaseName = "";
                                            m_ServerName = "";
                                            // When the data was ended by another UPDATETEXT
                                            // keyword, the machine stays in that state so the
                                            // keyword is not lost. In every other case the machine
                                            // returns to its start state.
                                            if (sm.Current == null || (SQLState)sm.Current.Value != SQLState.UPDATE_TEXT)
                                            {
                                                sm.JumpToStartState();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Data that is split over several tags or lines is
                                        // concatenated into one entry, both as raw source text and
                                        // as condition text. Only the condition text becomes the
                                        // chunk value.
                                        var prevValue = m_Variables.Where(w => w.Name == "INSERTED_DATA");
                                        if (prevValue.Any() == false)
                                        {
                                            m_Variables.Add(new SQLVariable() { Name = "INSERTED_DATA", SourceText = e.SourceText, Value = e.Conditions[0].ToString() });
                                        }
                                        else
                                        {
                                            var setVal = prevValue.FirstOrDefault();
                                            setVal.SourceText = string.Format("{0}{1}", setVal.SourceText, e.SourceText);
                                            setVal.Value = string.Format("{0}{1}", (string)setVal.Value, e.Conditions[0].ToString());
                                        }
                                    }
                                }
                            }
                            //######################################################################################
                            //Blob Variable Initialization Parsing States :: END ###################################
                            //######################################################################################

                            //######################################################################################
                            //Blob Variable Update State :: START ##################################################
                            //######################################################################################
                            if (sm.Current != null && (SQLState)sm.Current.Value == SQLState.UPDATE_WRITE
                                && e.Conditions.Any() == true)
                            {
                                // The full stop before WRITE is the only accepted tag here. At
                                // that point the recorder holds the column name, which is taken
                                // and cleared.
                                if (e.Conditions[0] is SQLKeyword)
                                {
                                    if ((SQLKeyword)e.Conditions[0] == SQLKeyword.FULL_STOP)
                                    {
                                        m_ColumnName = m_Recorder.ToString().Trim();
                                        m_Recorder.Clear();
                                    }
                                    else
                                    {
                                        throw new ParserException("UPDATE column.WRITE has invalid syntax before '.WRITE' .");
                                    }
                                }
                                else
                                {
                                    throw new ParserException("UPDATE column.WRITE has invalid syntax before '.WRITE' .");
                                }
                            }
                            else if (sm.Current != null && (SQLState)sm.Current.Value == SQLState.WRITE_VALUE
                                     && e.Conditions.Any() == true)
                            {
                                // The value argument is collected as raw source text, so quotes
                                // and spacing are kept until the first comma ends it.
                                m_Recorder.Append(e.SourceText);
                            }
                            else if (sm.Current != null && (SQLState)sm.Current.Value == SQLState.WRITE_OFFSET
                                     && e.Conditions.Any() == true)
                            {
                                if (e.Conditions[0] is SQLKeyword)
                                {
                                    if ((SQLKeyword)e.Conditions[0] == SQLKeyword.COMMA)
                                    {
                                        // The comma that enters the offset state ends the value.
                                        // The value is stored at position 0 of m_Variables, with
                                        // N' or ' stripped from the front and trailing quotes from
                                        // the end. Example: N'abc' becomes abc.
                                        var writeValue = m_Recorder.ToString();

                                        if (string.IsNullOrWhiteSpace(writeValue) == false)
                                        {
                                            writeValue = writeValue.ToUpper().StartsWith(@"N'") ? writeValue.Substring(2) : writeValue;
                                            writeValue = writeValue.StartsWith(@"'") ? writeValue.Substring(1) : writeValue;
                                            writeValue = writeValue.EndsWith(@"'") ? writeValue.TrimEnd(@"'".ToCharArray()) : writeValue;
                                        }

                                        m_Variables.Add(new SQLVariable() { Name = m_Recorder.ToString(), SourceText = m_Recorder.ToString(), Value = writeValue });
                                        m_Recorder.Clear();
                                    }
                                    else
                                    {
                                        m_Recorder.Append(e.SourceText);
                                    }
                                }
                                else
                                {
                                    m_Recorder.Append(e.SourceText);
                                }
                            }
                            else if (sm.Current != null && (SQLState)sm.Current.Value == SQLState.WRITE_LENGTH
                                     && e.Conditions.Any() == true)
                            {
                                if (e.Conditions[0] is SQLKeyword)
                                {
                                    if ((SQLKeyword)e.Conditions[0] == SQLKeyword.COMMA)
                                    {
                                        // The comma that enters the length state ends the offset.
                                        // The offset is stored trimmed at position 1.
                                        var writeValue = m_Recorder.ToString().Trim();
                                        m_Variables.Add(new SQLVariable() { Name = m_Recorder.ToString(), SourceText = m_Recorder.ToString(), Value = writeValue });
                                        m_Recorder.Clear();
                                    }
                                    else
                                    {
                                        m_Recorder.Append(e.SourceText);
                                    }
                                }
                                else
                                {
                                    m_Recorder.Append(e.SourceText);
                                }
                            }
                            else if (sm.Current != null && (SQLState)sm.Current.Value == SQLState.END_WRITE
                                     && e.Conditions.Any() == true)
                            {
                                if (e.Conditions[0] is SQLKeyword && (SQLKeyword)e.Conditions[0] == SQLKeyword.RIGHT_PARENTHESIS)
                                {
                                    // The closing parenthesis ends the length, which is stored at
                                    // position 2. The value, offset and length are now complete,
                                    // and the chunk is created from them.
                                    var writeValue = m_Recorder.ToString().Trim();
                                    m_Variables.Add(new SQLVariable() { Name = m_Recorder.ToString(), SourceText = m_Recorder.ToString(), Value = writeValue });
                                    m_Recorder.Clear();

                                    try
                                    {
                                        string fullColumnName = "";
                                        //After processing the blob value, Look Up the table and columns
                                        //Lookup the column
                                        int stackPointer = 0;
                                        // For UPDATE, the column name was taken from the recorder
                                        // and never pushed, so the top of the stack is the table
                                        // and the pops start at the table level.
                                        while (m_TableOrView.Count > 0)
                                        {
                                            var recVal = m_TableOrView.Pop().Trim().TrimEnd('.');
                                            switch (stackPointer)
                                            {
                                                case 0: m_TableName = recVal; break;
                                                case 1: m_SchemaName = recVal; break;
                                                case 2: m_DatabaseName = recVal; break;
                                                case 3: m_ServerName = recVal; break;
                                                default: throw new ParserException("Invalid Full or Partial Column name. ");
                                            }

                                            if (stackPointer == 0)
                                            {
                                                fullColumnName = recVal;
                                            }
                                            else
                                            {
                                                fullColumnName = string.Format("{0}.{1}", recVal, fullColumnName);
                                            }

                                            stackPointer++;
                                        }

                                        var chunkCoordinates = new
                                        {
                                            OffsetInsert = (string)m_Variables[0].Value,
                                            OffsetDelete = (string)m_Variables[1].Value,
                                            OffsetLength = (string)m_Variables[2].Value,
                                        };


                                        if (m_CurrentRecord == null)
                                        {
                                            throw new ParserException(string.Format("The INSERT SQL statement related to the UPDATE column WRITE statement near row: {0}, col: {1} is missing. Parsing of BLOB field failed.", m_row + 1, m_column + 1));
                                        }

                                        // The column is matched by bare name only, ignoring the
                                        // table and comparing case-sensitively. The chunk goes to
                                        // the first column of the current record with that name.
                                        var tableCol = m_CurrentRecord.Columns.Where(w => w.Name.Trim().TrimStart('[').TrimEnd(']') == m_ColumnName.Trim().TrimStart('[').TrimEnd(']'))
                                                                              .FirstOrDefault();
                                        if (tableCol != null)
                                        {
                                            var blobValue = chunkCoordinates.OffsetInsert;

                                            tableCol.CreateDataFileChunk(BLOBTemporaryDirectory, blobValue, chunkCoordinates.OffsetDelete, chunkCoordinates.OffsetLength);
                                            m_Variables.Clear();

                                            m_ValuesList.Clear();
                                        }
                                        else
                                        {
                                            throw new ParserException(string.Format("The column '{0}' is missing. Parsing of BLOB field failed.", m_ColumnName));
                                        }
                                    }
                                    finally
                                    {
                                        m_IsTextSectionStarted = false;
                                        m_Columns.Clear();
                                        m_ColumnName = "";
                                        m_TableName = "";
                                        m_SchemaName = "";
                                        m_DatabaseName = "";
                                        m_ServerName = "";
                                        // The machine always returns to its start state after the
                                        // WRITE clause, so whatever follows is parsed as a new
                                        // statement.
                                        sm.JumpToStartState();
                                    }
                                }
                                else
                                {
                                    throw new ParserException("UPDATE column.WRITE has invalid syntax.");
                                }
                            }
                            //######################################################################################
                            //Blob Variable Update State :: END ####################################################
                            //######################################################################################
                        }
                    }
                }
            }
            catch (ParserException ex)
            {
                // The record number in the message is the count at the time of failure. After a
                // failed row it is the number of that row, because the counter is increased before
                // the row is built.
                RaiseError(m_row + 1, m_column + 1, string.Format("Parsing record in file '{0}' failed on record ({1}). Error: {2}", Path.GetFileName(m_FileName), m_CurrentRecordNumber, ex.Message));
            }
        }


        /// <summary>
        /// Counting handler for QuickSearch. It only counts the rows of VALUES and skips past BLOB
        /// data, so that strings inside the data cannot break the count. It builds no records and
        /// converts no values.
        /// </summary>
        private void quickSearch_StateMachine_StateChangedHandler(object sender, StateChangedEventArgs e)
        {
            try
            {
                var sm = sender as StateMachine;

                // The row number reported here is the next one to be counted, m_TotalRecords plus
                // one.
                if (sm.Current == null)
                {
                    RaiseError(m_row + 1, m_column + 1, string.Format("Counting number of recrods in file '{0}' failed on record ({1}). Error: The State machine is in the ERROR state. The Tag on input is not recognized or supported.", Path.GetFileName(m_FileName), m_TotalRecords + 1));
                }
                else
                {
                    Helpers.LogDebug(string.Format("    Status: {0} => ({1})", e.Status.ToString(), sm.Current));

                    switch (e.Status)
                    {
                        case StateMachineStatus.None:
                            Helpers.LogDebug(string.Format("### NONE     ###"));

                            break;
                        case StateMachineStatus.Accepted:
                            Helpers.LogInfo(string.Format("### ACCEPTED ###"));
                            break;

                        case StateMachineStatus.Error:
                            Helpers.LogError(string.Format("### ERROR    ###"));
                            RaiseError(m_row + 1, m_column + 1, string.Format("Counting number of recrods in file '{0}' failed on record ({1}). Error: Invalid syntax.", Path.GetFileName(m_FileName), m_TotalRecords + 1));
                            break;
                    }

                    if (sm.Current != null)
                    {
                        if (sm.Current.Name == "VALUES" && sm.Previous != null && sm.Previous.Name == "Expression")
                        {
                            try
                            {
                                Helpers.LogInfo(string.Format("### INSERT ACCEPTED ###"));
                                // Each close of a VALUES row counts as one record, so a statement
                                // with three rows adds three to the total, just as the full parser
                                // builds three records.
                                m_TotalRecords++;

                                if (m_OnIncrementProgress != null)
                                {
                                    m_OnIncrementProgress(string.Format("Counting number of recrods in file '{0}' ({1})", Path.GetFileName(m_FileName), m_TotalRecords), m_TotalRecords);
                                }
                            }
                            finally
                            {
                                // The machine is reset after each counted row, in the same way as
                                // in the full handler, so both machines see statements from the
                                // same state.
                                if (sm.IsMemoryEmpty())
                                {
                                    sm.Reset();
                                }
                                else
                                {
                                    sm.JumpToStartState();
                                }
                            }
                        }
                        else if (sm.Current != null && (SQLState)sm.Current.Value == SQLState.TEXT_TO_INSERT &&
                            sm.Previous != null && (SQLState)sm.Previous.Value == SQLState.DELETE_LENGTH &&
                            e.Conditions.Any() == true)
                        {
                            // The first condition is cast only when it is a keyword.
                            if (e.Conditions[0] is SQLKeyword &&
                                ((SQLKeyword)e.Conditions[0] == SQLKeyword.PREFIX_UNICODE_STRING
                                || (SQLKeyword)e.Conditions[0] == SQLKeyword.APOSTROPHE))
                            {
                                // Only the start of string data is noted, so that the closing
                                // apostrophe below can end the UPDATETEXT statement.
                                m_IsTextSectionStarted = true;
                            }
                        }
                        else if (sm.Current != null && (SQLState)sm.Current.Value == SQLState.TEXT_TO_INSERT &&
                                 sm.Previous != null && (SQLState)sm.Previous.Value == SQLState.TEXT_TO_INSERT &&
                                 m_IsTextSectionStarted && e.Conditions.Any() == true)
                        {
                            // An apostrophe while string data is open ends the UPDATETEXT
                            // statement. All name fields are cleared and the machine is sent back
                            // to its start state.
                            if (e.Conditions[0] is SQLKeyword && (SQLKeyword)e.Conditions[0] == SQLKeyword.APOSTROPHE)
                            {
                                m_Columns.Clear();
                                m_Recorder.Clear();
                                m_ColumnName = "";
                                m_TableName = "";
                                m_SchemaName = "";
                                m_DatabaseName = "";
                                m_ServerName = "";
                                sm.JumpToStartState();
                                m_IsTextSectionStarted = false;
                            }
                        }
                        else if (sm.Current != null && (SQLState)sm.Current.Value == SQLState.END_WRITE)
                        {
                            // The end of a WRITE clause clears the same fields and returns to the
                            // start state, so the next statement is counted from a clean state.
                            m_Columns.Clear();
                            m_Recorder.Clear();
                            m_ColumnName = "";
                            m_TableName = "";
                            m_SchemaName = "";
                            m_DatabaseName = "";
                            sm.JumpToStartState();
                            m_ServerName = "";
                            m_IsTextSectionStarted = false;
                        }
                    }
                }
            }
            catch (ParserException ex)
            {
                RaiseError(m_row + 1, m_column + 1, string.Format("Counting number of recrods in file '{0}' failed on record ({1}). Error: {2}", Path.GetFileName(m_FileName), m_TotalRecords + 1, ex.Message));
            }
        }

        /// <summary>
        /// This method initializes the data script reader if the input file is already loaded by the constructor or Open method.
        /// </summary>
        /// <param name="encoding">Explicit defined file encoding. If the value is missing, the encoding is detected.</param>
        /// <param name="includeTotalCount">If the value is true, the total number of input statements is calculated. The value is true by default.</param>
        /// <param name="blobFileChunksTempDir">The directory where the BLOB field values are stored as a files and merged at the time record is parsed.</param>
        /// <exception cref="NullReferenceException" />
        /// <exception cref="ParserException" />
        /// <exception cref="Exception" />
        public void InitReader(Encoding encoding = null, bool includeTotalCount = true, string blobFileChunksTempDir = null)
        {
            // The scripter is checked first, so an instance from the default constructor without
            // Open fails here with NullReferenceException before the closed check.
            if (m_Scripter == null)
            {
                throw new NullReferenceException("The scripting manager is not initialized.");
            }

            if (IsClosed) throw new ParserException("The Data Script Reader is closed !");
            if (m_IsReaderInitialized) throw new ParserException("The Data Script Reader is already initialized. Close it and reinitialize.");

            // A null argument means the encoding is detected from the file through
            // Helpers.GetFileEncoding. Either way, the stream reader opened earlier keeps its own
            // encoding.
            m_Encoding = encoding;
            if (encoding == null)
            {
                m_Encoding = Helpers.GetFileEncoding(m_FileName);

                Helpers.LogInfo(string.Format("Detected Text encoding in file: {0}", m_Encoding.EncodingName));
            }

            Helpers.LogInfo(string.Format("Using Text encoding: {0}", m_Encoding.EncodingName));

            m_TotalRecords = -1;
            if (includeTotalCount)
            {
                try
                {
                    // Counting reads the whole file once with a second machine and then rewinds
                    // the stream. A failure is reported through the error event and then rethrown,
                    // and the reader stays uninitialized.
                    QuickSearch();
                }
                catch (Exception ex)
                {
                    RaiseError(m_row + 1, m_column + 1, string.Format("Parsing record in file '{0}' failed on record ({1}). Error: {2}", Path.GetFileName(m_FileName), m_TotalRecords + 1, ex.Message));
                    throw;
                }
            }

            // Positions and line buffers are reset after counting. The counting pass used the same
            // m_row and m_column, and the full parse must start again at the first line.
            m_CurrentRecordNumber = 0;
            m_row = 0;
            m_column = 0;
            m_endsWithNewLine = false;
            m_lines = new List<string>();
            m_linesOnPage = 0;
            m_totalLines = 0;
            m_line = "";

            IsCancelled = false;

            // Without a directory argument, chunks go to a SelsaRen\BLOBChunks folder under the
            // system temp path. The field initializer's default is replaced either way. The folder
            // is created when missing.
            if(string.IsNullOrWhiteSpace(blobFileChunksTempDir))
            {
                BLOBTemporaryDirectory = Path.Combine(Path.GetTempPath(), "SelsaRen", "BLOBChunks");
            }
            else
            {
                BLOBTemporaryDirectory = blobFileChunksTempDir;
            }
            if (Directory.Exists(BLOBTemporaryDirectory) == false)
            {
                Directory.CreateDirectory(BLOBTemporaryDirectory);
            }

            m_IsReaderInitialized = true;

            if (m_OnInitProgress != null)
            {
                // Subscribers receive -1 when counting was skipped, which Read also treats as an
                // unknown total.
                m_OnInitProgress(m_TotalRecords);
            }
        }

        /// <summary>
        /// This method opens the input SQL script file and initializes the Data Script Reader.
        /// </summary>
        /// <param name="scripter">The scripter engine instance.</param>
        /// <param name="file">The file path of the SQL Script.</param>
        public void Open(IScripting scripter, string file)
        {
            // Open works only on a closed reader. Close must therefore run before a second Open,
            // and InitReader must be called again after it.
            if (IsClosed == false) throw new ParserException("The Data Script Reader is already opened !");
            if (scripter == null) throw new ArgumentNullException("The scripting manager is null.");

            //-----------------------------------------
            m_IsClosed = true;
            m_FileName = file;
            m_Scripter = scripter;

            if (File.Exists(file))
            {
                m_FileReader = File.OpenRead(file);
                m_StreamReader = new StreamReader(m_FileReader, m_Encoding);
                m_IsClosed = false; //mark as open
            }
            else
            {
                throw new ParserException(string.Format("Script file: \"{0}\" is missing.", file));
            }

            //------------------------------------------
            m_Keywords.AddRange(SQLParserHelpers.OperatorsLookup.Keys.ToList());
            // The spellings are appended to the existing list, so each Open after a Close adds
            // another copy of every entry.
            m_Keywords.AddRange(SQLParserHelpers.KeywordsLookup.Keys.ToList());

            // A new machine with the handler attached replaces the one from any earlier Open, so
            // no state carries over between files.
            m_StateMachine = BuildSQLParserStateMachine("SQL Insert Statements Parser", ParserType.FullParser);
            m_StateMachine.StateChanged += m_StateMachine_StateChangedHandler;
        }

        /// <summary>
        /// Read next SQL Script page from file stream.
        /// </summary>
        /// <param name="reader">The file stream reader</param>
        /// <param name="encoding">The expected file stream text encoding</param>
        /// <param name="endsWithNewLine">Always set to true.</param>
        /// <param name="bufferSize">The size of the bufer to read at one for calculating the size of the page.</param>
        /// <returns>Returns the next chunk of Script Text.</returns>
        private List<string> ReadNextPage(FileStream reader, Encoding encoding, out bool endsWithNewLine, int bufferSize = BUFFER_SIZE)
        {
            // Reads whole lines through m_StreamReader until at least BUFFER_SIZE characters are
            // collected or the stream ends. The returned list is empty when the stream is already
            // at its end, which the callers treat as the end of input.
            long posBefore = reader.Position;

            var strReader = m_StreamReader;

            List<string> lines = new List<string>();

            int length = 0;

            long posAfter = reader.Position;

            // The limit is the BUFFER_SIZE constant itself, so the page size does not follow the
            // bufferSize argument.
            while (length < BUFFER_SIZE && strReader.EndOfStream == false)
            {
                string line = strReader.ReadLine();
                length += line.Length;
                lines.Add(line);
            }

            // The out value is set to true for every page.
            endsWithNewLine = true;

            return lines;
        }

        //------------------------------------------------
        private bool CommentResolver(object sender, StateMachineElement element, params object[] conditions)
        {
            // The resolver answers the comment self-loop. With no text condition it returns true,
            // so the tag stays in the comment.
            if (conditions != null && conditions.Count() >= 1)
            {
                string text = conditions[0] as string;

                if (string.IsNullOrWhiteSpace(text) == false)
                {
                    // The end-of-comment spelling is looked up in OperatorsLookup instead of being
                    // written out, so it always matches what ExtractTags splits on.
                    string endCommentTag = (from w in SQLParserHelpers.OperatorsLookup
                                            where w.Value == SQLKeyword.END_MULTILINE_COMMENT
                                            select w.Key).FirstOrDefault();

                    // When a text tag contains the end spelling, the host machine is moved out of
                    // the comment with END_MULTILINE_COMMENT, and false is returned so the
                    // self-loop is not also taken. A machine-less element is an error.
                    if (text.Trim().Contains(endCommentTag))
                    {
                        if (element.Host == null)
                        {
                            throw new ParserException("The host of the State Machine Element is not set.");
                        }
                        else
                        {
                            element.Host.MakeTransition(text, SQLKeyword.END_MULTILINE_COMMENT);
                        }
                        return false;
                    }
                }
            }

            return true;
        }

        private bool AnyResolver(object sender, StateMachineElement element, params object[] conditions)
        {
            // Accepts every tag. This serves the name, value and skip links, where any text is
            // valid until a keyword link matches first.
            return true;
        }

        private bool WriteExpressionResolver(object sender, StateMachineElement element, params object[] conditions)
        {
            // Accepts the first tag of a WRITE value whatever it is, in the same way as
            // AnyResolver.
            return true;
        }

        private void CheckCurrentRecord()
        {
            // Used by the getters, so reading before a successful Read or after a failed one
            // throws ParserException rather than NullReferenceException.
            if (m_CurrentRecord == null)
                throw new ParserException("There is no data or the SQL Statement is not selected.");
        }

        private void RaiseError(int line, int column, string description)
        {
            // The line and column are prefixed to the description. The message is always logged,
            // and the event fires only when it has subscribers. Nothing is thrown, so parsing
            // continues after every error.
            string message = string.Format("Parsing Error at Ln: {0}, Col: {1}. Description: {2}", line, column, description);
            Helpers.LogError(message);
            if (m_OnParseError != null)
            {
                m_OnParseError(message);
            }
        }

        /// <summary>
        /// This method executes the quick search on the input SQL Script.
        /// </summary>
        /// <exception cref="ParserException"/>
        private void QuickSearch()
        {
            // The count starts at 0, not -1, before the closed check. If counting throws,
            // InitReader still leaves the partial count in m_TotalRecords.
            m_TotalRecords = 0;

            if (IsClosed)
            {
                throw new ParserException("The DataScript Reader is closed !");
            }

            try
            {
                //-------------------------
                var stateMachine = BuildSQLParserStateMachine("SQL Insert Statements Parser - Quick Search", ParserType.QuickSearch);
                // The counting machine uses its own handler. The full parser's handler, with its
                // table lookups and conversions, does not run during counting.
                stateMachine.StateChanged += quickSearch_StateMachine_StateChangedHandler;

                if (m_OnIncrementProgress != null)
                {
                    m_OnIncrementProgress(string.Format("Counting number of recrods in file '{0}'", Path.GetFileName(m_FileName)), m_CurrentRecordNumber);
                }


                // The whole file is parsed in one pass, without stopping at accepted inserts and
                // without the look-ahead step of Read.
                ExecuteParsingFullScriptLoop(stateMachine);
            }
            finally
            {
                // One character is read before rewinding, so CurrentEncoding reflects any byte
                // order mark the reader detected. The stream position is then set back to the
                // start of the file.
                m_StreamReader.Read();
                m_StreamReader.BaseStream.Position = 0;

                // The old reader is dropped without closing, because closing it would also close
                // the shared FileStream. The new reader keeps the old reader's encoding and does
                // not detect byte order marks again.
                m_StreamReader = new StreamReader(m_StreamReader.BaseStream, m_StreamReader.CurrentEncoding, false);
            }
        }

        /// <summary>
        /// This method executes the parser of SQL INSERT statements embeded in the load script.
        /// </summary>
        /// <param name="sm">The State Machine parser instance.</param>
        private void ExecuteParsingLoop(StateMachine sm, bool stopBeforeNextInsertStatement = false)
        {
            // Feeds lines and tags to the machine until an INSERT is accepted, the input ends, or
            // cancellation is requested. With stopBeforeNextInsertStatement set, it also stops in
            // front of the next INSERT keyword and leaves that line for the next Read. Unparsed
            // lines stay in m_lines between calls.
            var nextKeyword = SQLKeyword.None;

            bool isComment = false;

            // A page is loaded only when nothing is queued. Later calls continue with what is
            // left, including any partial line pushed back by the previous call.
            if (m_lines == null || (m_lines != null && m_lines.Any() == false))
            {
                m_lines = ReadNextPage(m_FileReader, m_Encoding, out m_endsWithNewLine, BUFFER_SIZE);
                m_page = new List<string>(m_lines);
                m_linesOnPage = m_lines.Count();
                m_totalLines = m_linesOnPage;
            }

            // The helper state is new on each call and shared by ExtractTags across the lines of
            // this call. Tag-splitting state does not carry over from one Read to the next.
            SQLParserHelpersState helperState = new SQLParserHelpersState();

            while (true)
            {
                // Cancellation is consumed: the flag is cleared and the call returns. Queued lines
                // stay in m_lines, so the next Read continues from the same place.
                if (IsCancelled)
                {
                    IsCancelled = false;
                    return;
                }

                // Stops after an insert was accepted. Tags left on that line are put back for
                // the next call.
                if (m_IsSQLInsertAccepted ||
                    m_lines == null || (m_lines != null && m_lines.Count() == 0))
                {
                    break;
                }

                // Lines are taken from the front of the queue. m_column restarts at 0, because tag
                // positions are searched within this line only.
                m_line = m_lines.FirstOrDefault();
                m_lines.RemoveAt(0);
                m_column = 0;
                try
                {
                    var isEOF = m_StreamReader.EndOfStream;
                    Helpers.LogInfo(string.Format("Parsing Ln: {0}, Text: {1}", m_row + 1, m_line));

                    //---------------------------------------------------
                    List<string> tags = SQLParserHelpers.ExtractTags(ref m_line, m_Keywords, helperState);

                    // A line that is blank after tag extraction is skipped. The finally block
                    // still runs, so the row counter and paging advance as for any other line.
                    if (string.IsNullOrWhiteSpace(m_line))
                    {
                        continue;
                    }

                    List<string> parsedTags = new List<string>(tags);

                    //-------------------------------------------------------
                    int n = 0;
                    while (tags != null && tags.Any())
                    {
                        string tag = tags.FirstOrDefault();
                        tags.RemoveAt(0);

                        if (tag != null)
                        {
                            n++;

                            // The search starts at the previous column, so repeated tags map to
                            // successive occurrences. For example, in a, a the second a is found
                            // at index 3, and m_column becomes 4.
                            m_column = m_line.IndexOf(tag, m_column) + tag.Length;

                            Helpers.LogDebug(string.Format("Parsing Ln: {0}, Col: {1}, Tag: {2}",m_row + 1, m_column + 1, tag));

                            // Right after the machine returns from BEGIN_EXEC to the state with
                            // value 0, the tag is the text of an EXEC command string. That text is
                            // split again, and when it breaks into several tags they go to the
                            // front of the queue and n is set back.
                            if ((SQLState)sm.Current.Value == 0
                                && sm.Previous != null 
                                && (SQLState)sm.Previous.Value == SQLState.BEGIN_EXEC)
                            {
                                var hasCommentStart = SQLParserHelpers.ExtractTags(ref tag, m_Keywords, null);
                                
                                if(hasCommentStart.Count() > 1)
                                {
                                    n--;
                                    tags.InsertRange(0, hasCommentStart);
                                    continue;
                                }
                            }

                            if (sm.Current.Name == "CommentSection")
                            {
                                bool hasCommentEnd = parsedTags.Any(a => a.EndsWith("*/"));

                                if (hasCommentEnd == false)
                                {
                                    break;
                                }
                                else
                                {
                                    if (tag.EndsWith("*/"))
                                    {
                                        sm.JumpToStartState();
                                    }
                                }
                            }
                            else
                            {
                                if (sm.Current.Name != "Ready")
                                {
                                    //allow comments - fixes management studio comments after End_Multiline_Comment tag
                                    if (tag.StartsWith("/*"))
                                    {
                                        isComment = true;
                                        continue;
                                    }
                                    else if (tag.StartsWith("*/"))
                                    {
                                        isComment = false;
                                        continue;
                                    }
                                    else if (isComment)
                                    {
                                        continue;
                                    }
                                }
                                
                                nextKeyword = SQLParserHelpers.GetKeyword(tag);

                                // In the look-ahead pass, the next INSERT is not parsed. The
                                // partial buffers are cleared, the machine is reset, and the line
                                // from the INSERT keyword onward goes back to the queue for the
                                // next Read.
                                if (stopBeforeNextInsertStatement == true && nextKeyword == SQLKeyword.INSERT)
                                {
                                    //exit parsing
                                    m_ColumnsList.Clear();
                                    m_ValuesList.Clear();
                                    if (sm.IsMemoryEmpty())
                                    {
                                        sm.Reset();
                                    }
                                    else
                                    {
                                        sm.JumpToStartState();
                                    }

                                    m_Columns.Clear();
                                    m_TableName = "";
                                    m_SchemaName = "";
                                    m_DatabaseName = "";
                                    m_ServerName = "";
                                    // m_column points just past INSERT, so subtracting the keyword
                                    // length gives the start of INSERT. The substring keeps the
                                    // keyword and everything after it.
                                    m_column -= 6;//INSERT

                                    m_lines.Insert(0, m_line.Substring(m_column));

                                    // The row is decremented because the finally block still runs
                                    // on this return and advances the row. The re-queued line is
                                    // then counted at the same row again.
                                    m_row = m_row - 1;
                                    return;
                                }

                                // Whitespace tags only notify the machine and never make a
                                // transition, so they cannot move the argument chains that advance
                                // on any tag.
                                if (string.IsNullOrWhiteSpace(tag))
                                {
                                    if (nextKeyword != SQLKeyword.None)
                                    {
                                        sm.NotifyTagProcessed(tag, nextKeyword);
                                    }
                                    else
                                    {
                                        sm.NotifyTagProcessed(tag, tag);
                                    }
                                }
                                else
                                {
                                    if (nextKeyword != SQLKeyword.None)
                                    {
                                        // Keywords use direct transitions and all other tags use
                                        // resolver links. A failed match is counted and reported,
                                        // and the tag is then dropped.
                                        if (sm.MakeTransition(tag, nextKeyword) == false)
                                        {
                                            m_ErrorCount++;
                                            RaiseError(m_row + 1, m_column + 1, "SQL syntax error.");
                                        }
                                    }
                                    else if (sm.MakeTransitionByResolver(tag, tag) == false)
                                    {
                                        m_ErrorCount++;
                                        RaiseError(m_row + 1, m_column + 1, string.Format("Unrecognized tag {0}.", tag));
                                    }
                                    // An accepted state other than the start state is reset at
                                    // once, so the next tag is matched from the start.
                                    if (sm.IsInAccepted && sm.Current != sm.StartState)
                                    {
                                        sm.Reset();
                                    }
                                    // When an insert is accepted with tags still left on the line,
                                    // the rest of the line after the accepted tag is re-queued.
                                    // The row is adjusted as above, so the next call begins
                                    // exactly where this one stopped.
                                    if (m_IsSQLInsertAccepted && tags.Any())
                                    {
                                        m_lines.Insert(0, m_line.Substring(m_column));
                                        m_row = m_row - 1;
                                        return;
                                    }
                                    // After an inline comment starts, no later tag on the line is
                                    // fed to the machine.
                                    if (sm.Current.Name == "InLineCommentSection")
                                    {
                                        break;
                                    }

                                    Helpers.LogDebug("<NEXT TAG>");
                                }
                            }
                        }
                    }
                    // The end of the line closes an inline comment by sending NEWLINE, because the
                    // line text carries no line break of its own.
                    if (sm.Current.Name == "InLineCommentSection")
                    {
                        sm.MakeTransition("", SQLKeyword.NEWLINE);
                    }

                    Helpers.LogDebug("<NEXT LINE>");
                }

                finally
                {
                    // A new page is loaded when the queue runs empty or the row reaches the last
                    // line loaded so far. When the stream is also at its end, m_lines becomes
                    // null, which ends this loop.
                    if (m_row == (m_totalLines - 1) ||
                        m_lines.Any() == false)
                    {
                        if (m_StreamReader.EndOfStream == false)
                        {
                            Helpers.LogDebug("<NEXT PAGE>");
                            // The row is set back to -1 before the new page is added. The next
                            // line therefore starts a new page count, not a continuation of the
                            // file's line numbers.
                            m_row = -1;

                            var page = ReadNextPage(m_FileReader, m_Encoding, out m_endsWithNewLine, BUFFER_SIZE);

                            m_lines.AddRange(page);

                            m_page = new List<string>(m_lines);
                            m_linesOnPage = m_lines.Count();
                            m_totalLines += m_linesOnPage;
                        }
                        else
                        {
                            m_line = null;
                            m_lines = null;
                        }
                    }
                    else
                    {
                        m_row++;
                    }

                    // Every thousandth row, the thread pauses for 20 ms, which slows parsing of
                    // large files on purpose.
                    if (m_row > 0 && m_row % 1000 == 0)
                    {
                        System.Threading.Thread.Sleep(20);
                    }
                }
            }
        }

        /// <summary>
        /// Counting pass used by QuickSearch. It parses every line to the end of the file with a
        /// local row list and does not stop at accepted inserts. Multi-line tags reported by
        /// ExtractTags advance m_row, so error positions stay close to the file line.
        /// </summary>
        private void ExecuteParsingFullScriptLoop(StateMachine sm)
        {
            var nextKeyword = SQLKeyword.None;

            bool isComment = false;

            bool endsWithNewLine = false;
            // The first page is read here, separately from m_lines, so the counting pass does not
            // change the queue that Read uses.
            var rows = ReadNextPage(m_FileReader, m_Encoding, out endsWithNewLine, BUFFER_SIZE);

            int totalCountRows = rows.Count();

            SQLParserHelpersState helperState = new SQLParserHelpersState();

            while (true)
            {
                if (IsCancelled)
                {
                    IsCancelled = false;
                    return;
                }

                if (rows == null || (rows != null && rows.Count() == 0))
                {
                    break;
                }

                string line = rows.FirstOrDefault();
                rows.RemoveAt(0);
                m_column = 0;
                try
                {
                    var isEOF = m_StreamReader.EndOfStream;
                    Helpers.LogInfo(string.Format("Parsing Ln: {0}, Text: {1}", m_row + 1, line));

                    //---------------------------------------------------
                    List<string> tags = SQLParserHelpers.ExtractTags(ref line, m_Keywords, helperState);
                    // When a tag spans several lines, the helper state counts the extra lines.
                    // They are added to m_row and the count is cleared, so later tags report the
                    // right row.
                    if (tags.Count > 0 && helperState.LineCount > 0)
                    {
                        m_row = m_row + (helperState.LineCount);
                        helperState.LineCount = 0;
                    }

                    if (string.IsNullOrWhiteSpace(line))
                    {
                        continue;
                    }

                    List<string> parsedTags = new List<string>(tags);

                    //-------------------------------------------------------
                    int n = 0;
                    while (tags != null && tags.Any())
                    {
                        string tag = tags.FirstOrDefault();
                        tags.RemoveAt(0);

                        if (tag != null)
                        {
                            n++;

                            m_column = line.IndexOf(tag, m_column) + tag.Length;

                            Helpers.LogDebug(string.Format("Parsing Ln: {0}, Col: {1}, Tag: {2}", m_row + 1, m_column + 1, tag));

                            if ((SQLState)sm.Current.Value == 0
                                && sm.Previous != null
                                && (SQLState)sm.Previous.Value == SQLState.BEGIN_EXEC)
                            {
                                // Line breaks in the EXEC command text are replaced with spaces
                                // before splitting. Otherwise the split text would keep breaks
                                // that the line-based parsing never sees.
                                var tagCopy = tag.Replace("\n", " ").Replace("\r", " ");
                                var hasCommentStart = SQLParserHelpers.ExtractTags(ref tagCopy, m_Keywords, null);

                                if (hasCommentStart.Count() > 1)
                                {
                                    n--;
                                    tags.InsertRange(0, hasCommentStart);
                                    continue;
                                }
                            }

                            // Whitespace tags are skipped entirely here. They neither transition
                            // nor notify the machine, unlike in ExecuteParsingLoop.
                            if (string.IsNullOrWhiteSpace(tag) == false)
                            {
                                if (sm.Current.Name == "CommentSection")
                                {
                                    bool hasCommentEnd = parsedTags.Any(a => a.EndsWith("*/"));

                                    if (hasCommentEnd == false)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        if (tag.EndsWith("*/"))
                                        {
                                            sm.JumpToStartState();
                                        }
                                    }
                                }
                                else
                                {
                                    if (sm.Current.Name != "Ready")
                                    {
                                        //allow comments - fixes management studio comments after End_Multiline_Comment tag
                                        if (tag.StartsWith("/*"))
                                        {
                                            isComment = true;
                                            continue;
                                        }
                                        else if (tag.StartsWith("*/"))
                                        {
                                            isComment = false;
                                            continue;
                                        }
                                        else if (isComment)
                                        {
                                            continue;
                                        }
                                    }

                                    nextKeyword = SQLParserHelpers.GetKeyword(tag);

                                    if (nextKeyword != SQLKeyword.None)
                                    {
                                        if (sm.MakeTransition(tag, nextKeyword) == false)
                                        {
                                            m_ErrorCount++;
                                            RaiseError(m_row + 1, m_column + 1, "SQL syntax error.");
                                        }
                                    }
                                    else if (sm.MakeTransitionByResolver(tag, tag) == false)
                                    {
                                        m_ErrorCount++;
                                        RaiseError(m_row + 1, m_column + 1, string.Format("Unrecognized tag {0}.", tag));
                                    }
                                    if (sm.IsInAccepted && sm.Current != sm.StartState)
                                    {
                                        sm.Reset();
                                    }

                                    if (sm.Current.Name == "InLineCommentSection")
                                    {
                                        break;
                                    }

                                    Helpers.LogDebug("<NEXT TAG>");
                                }

                            }
                        }
                    }

                    if (sm.Current.Name == "InLineCommentSection")
                    {
                        sm.MakeTransition("", SQLKeyword.NEWLINE);
                    }

                    Helpers.LogDebug("<NEXT LINE>");
                }

                finally
                {
                    // A new page is appended to rows when the list is empty or the row limit is
                    // reached. At the end of the stream, rows becomes null and the loop ends.
                    if (m_row == (totalCountRows - 1) ||
                        rows.Any() == false)
                    {
                        if (m_StreamReader.EndOfStream == false)
                        {
                            Helpers.LogDebug("<NEXT PAGE>");
                            var page = ReadNextPage(m_FileReader, m_Encoding, out m_endsWithNewLine, BUFFER_SIZE);

                            rows.AddRange(page);

                            int currentRows = m_lines.Count();
                            // The limit is recomputed from m_totalLines and m_linesOnPage, which
                            // this method does not change. After the first page, refills are
                            // driven by the rows list running empty.
                            totalCountRows = m_totalLines + m_linesOnPage;
                        }
                        else
                        {
                            line = null;
                            rows = null;
                        }
                    }
                    else
                    {
                        m_row++;
                    }

                    if (m_row > 0 && m_row % 1000 == 0)
                    {
                        System.Threading.Thread.Sleep(20);
                    }
                }
            }
        }


        /// <summary>
        /// Parses a given list of lines to the end, with a foreach over the tags of each line.
        /// Keywords are looked up directly instead of through SQLParserHelpers.GetKeyword. The row
        /// counter is advanced for every line, including blank ones.
        /// </summary>
        private void ParseLines(StateMachine sm, List<string> lines)
        {
            bool isComment = false;

            int currentRows = lines.Count();

            while (true)
            {
                if (IsCancelled)
                {
                    IsCancelled = false;
                    return;
                }

                if (lines == null || (lines != null && lines.Count() == 0))
                {
                    break;
                }

                string line = lines.FirstOrDefault();
                lines.RemoveAt(0);
                m_column = 0;
                try
                {
                    Helpers.LogInfo(string.Format("Parsing Ln: {0}, Text: {1}", m_row + 1, line));

                    // Blank lines are skipped before tag extraction. The finally block still
                    // advances m_row.
                    if (string.IsNullOrWhiteSpace(line))
                    {
                        continue;
                    }

                    //---------------------------------------------------
                    List<string> tags = SQLParserHelpers.ExtractTags(ref line, m_Keywords, null);

                    //-------------------------------------------------------
                    var line_part = line;
                    int n = 0;
                    foreach (var tag in tags)
                    {
                        if (tag != null)
                        {
                            n++;

                            if (string.IsNullOrWhiteSpace(tag) == false)
                            {
                                if (sm.Current.Name == "CommentSection")
                                {
                                    bool hasCommentEnd = tags.Any(a => a.EndsWith("*/"));

                                    if (hasCommentEnd == false)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        if (tag.EndsWith("*/"))
                                        {
                                            sm.JumpToStartState();
                                        }
                                    }
                                }
                                else
                                {
                                    if (sm.Current.Name != "Ready")
                                    {
                                        //allow comments - fixes management studio comments after End_Multiline_Comment tag
                                        if (tag.StartsWith("/*"))
                                        {
                                            isComment = true;
                                            continue;
                                        }
                                        else if (tag.StartsWith("*/"))
                                        {
                                            isComment = false;
                                            continue;
                                        }
                                        else if (isComment)
                                        {
                                            continue;
                                        }
                                    }

                                    // Positions are updated only for tags that reach the machine,
                                    // so skipped comment tags do not move m_column.
                                    m_column = line.IndexOf(tag, m_column) + tag.Length;
                                    int parsedIndex = line_part.IndexOf(tag);
                                    line_part = line_part.Substring(parsedIndex + tag.Length);

                                    Helpers.LogDebug(string.Format("Parsing Ln: {0}, Col: {1}, Tag: {2}", m_row + 1, m_column + 1, tag));

                                    // A tag is first matched to a keyword by its whole text,
                                    // ignoring case.
                                    var keyword = (from w in SQLParserHelpers.KeywordsLookup
                                                   where w.Key.ToUpper() == tag.ToUpper()
                                                   select w.Value).FirstOrDefault();
                                    if (keyword == SQLKeyword.None)
                                    {
                                        // Operators match by prefix, and the longest matching
                                        // spelling wins. A tag that starts with a two-character
                                        // operator is therefore taken as that operator, not as the
                                        // one-character operator it also starts with.
                                        keyword = (from w in SQLParserHelpers.OperatorsLookup
                                                   where tag.ToUpper().StartsWith(w.Key.ToUpper())
                                                   orderby w.Key.Length descending
                                                   select w.Value).FirstOrDefault();
                                    }

                                    if (keyword != SQLKeyword.None)
                                    {
                                        if (sm.MakeTransition(tag, keyword) == false)
                                        {
                                            m_ErrorCount++;
                                            RaiseError(m_row + 1, m_column + 1, "SQL syntax error.");
                                        }
                                    }
                                    else if (sm.MakeTransitionByResolver(tag, tag) == false)
                                    {
                                        m_ErrorCount++;
                                        RaiseError(m_row + 1, m_column + 1, string.Format("Unrecognized tag {0}.", tag));
                                    }
                                    if (sm.IsInAccepted && sm.Current != sm.StartState)
                                    {
                                        sm.Reset();
                                    }
                                    if (sm.Current.Name == "InLineCommentSection")
                                    {
                                        break;
                                    }

                                    Helpers.LogDebug("<NEXT TAG>");
                                }
                            }
                        }
                    }
                    if (sm.Current.Name == "InLineCommentSection")
                    {
                        sm.MakeTransition("", SQLKeyword.NEWLINE);
                    }

                    Helpers.LogDebug("<NEXT LINE>");
                }

                finally
                {
                    // Every line advances the row, with the same pause every thousand rows as in
                    // the other loops.
                    m_row = m_row + 1;
                    if (m_row > 0 && m_row % 1000 == 0)
                    {
                        System.Threading.Thread.Sleep(20);
                    }
                }
            }
        }

        /// <summary>
        /// Closes the SQL Data Script Reader and releases resources.
        /// </summary>
        public void Close()
        {
            // Closing the StreamReader also closes the FileStream under it, so both references are
            // dropped. The finally block marks the reader closed and uninitialized even if closing
            // throws.
            try
            {
                if (m_FileReader != null)
                {
                    m_StreamReader.Close();
                    m_StreamReader = null;
                    m_FileReader.Close();
                    m_FileReader = null;
                }
            }
            finally
            {
                // InitReader must run again after a later Open. The current record and its chunk
                // files are left as they are.
                m_IsReaderInitialized = false;
                m_IsClosed = true;
            }
        }
        /// <summary>
        /// This property is not supported as it does not have value in calling context of the parser implementation.
        /// </summary>
        /// <exception cref="NotSupportedException"/>
        public int Depth
        {
            get
            {
                throw new NotSupportedException("Specified property is not supported.");
            }
        }

        /// <summary>
        /// This method is not supported as it does not have value in calling context of the parser implementation.
        /// </summary>
        /// <exception cref="NotSupportedException"/>
        public DataTable GetSchemaTable()
        {
            throw new NotSupportedException("Specified method is not supported.");
        }

        /// <summary>
        /// This property defines the Data Script Reader status. If it is closed the value is true otherwise it is false.
        /// </summary>
        public bool IsClosed
        {
            get
            {
                // A null FileStream always counts as closed. An instance from the default
                // constructor, or one after Close, reports closed even before m_IsClosed is
                // checked.
                if (m_FileReader == null)
                {
                    return true;
                }
                else
                {
                    return m_IsClosed;
                }
            }
        }

        /// <summary>
        /// This method is not supported as it does not have value in calling context of the parser implementation.
        /// </summary>
        /// <exception cref="NotSupportedException"/>
        public bool NextResult()
        {
            throw new NotSupportedException("Specified method is not supported.");
        }

        /// <summary>
        /// This method gets the next input statement from the SQL Script File.
        /// </summary>
        /// <returns>Returns true if the statement is avaialable or false if the end of the input script file is found.</returns>
        /// <exception cref="ParserException"/>
        /// <exception cref="Exception"/>
        public bool Read()
        {
            // Read needs an open and initialized reader, so the call order is constructor or Open,
            // then InitReader, then Read.
            if (IsClosed)
            {
                throw new ParserException("The DataScript Reader is closed !");
            }

            if (m_IsReaderInitialized == false)
            {
                throw new ParserException("The DataScript Reader is not initialized. Execute InitReader before beginning reading.");
            }

            // The chunk files of the previous record are released before parsing, because the
            // temporary directory is emptied next.
            if (m_CurrentRecord != null)
            {
                m_CurrentRecord.Columns.ToList().ForEach(action => action.ClearDataFileChunks());
            }

            m_CurrentRecord = null;
            m_IsSQLInsertAccepted = false;
            bool ret = false;

            try
            {
                // Every file left in the chunk directory is deleted before parsing, so chunk files
                // never belong to more than the current record.
                CleanTemporaryBLOBDirectory();

                // The first pass parses up to and including the next accepted INSERT row. The
                // handler leaves the record in m_CurrentRecord.
                ExecuteParsingLoop(m_StateMachine);

                if (m_CurrentRecord != null)
                {
                    ret = true;

                    // The look-ahead pass can overwrite the current record, the insert position
                    // and the accepted flag. The handler sets a placeholder on Accepted, and the
                    // INSERT state records a new position. So these values are saved and restored
                    // in the finally block.
                    var tempRec = m_CurrentRecord;
                    var insAcc = m_IsSQLInsertAccepted;
                    int insertTempRow = m_CurrentInsertRow;
                    int insertTempColumn = m_CurrentInsertColumn;

                    try
                    {
                        m_IsSQLInsertAccepted = false;

                        // The second pass parses the UPDATETEXT and UPDATE .WRITE statements that
                        // follow, and attaches their chunks to this record. It stops just before
                        // the next INSERT. The accepted flag is cleared first, so the pass does
                        // not end immediately.
                        ExecuteParsingLoop(m_StateMachine, true);
                    }
                    finally
                    {
                        m_CurrentInsertColumn = insertTempColumn;
                        m_CurrentInsertRow = insertTempRow;
                        m_IsSQLInsertAccepted = insAcc;
                        m_CurrentRecord = tempRec;
                    }
                }
                else
                {
                    // Without a record, Read returns true only when the stream is not at its end,
                    // the total is known and above zero, and fewer records than the total have
                    // been numbered. Example: with 10 counted and record 5 failing, Read returns
                    // true with CurrentRecord null. An uncounted file with -1 returns false.
                    ret = m_StreamReader.EndOfStream == false && m_TotalRecords > 0 && m_CurrentRecordNumber < m_TotalRecords;
                }
            }

            finally
            {
                // The progress event fires from the finally block, so it is raised even when
                // parsing throws.
                if (m_OnIncrementProgress != null)
                {
                    m_OnIncrementProgress(string.Format("Data parsed in file '{0}' ({1}:{2})", Path.GetFileName(m_FileName), m_CurrentRecordNumber, m_TotalRecords), m_CurrentRecordNumber);
                }
            }

            return ret;
        }

        private void CleanTemporaryBLOBDirectory()
        {
            if (string.IsNullOrWhiteSpace(this.BLOBTemporaryDirectory) == false
                && Directory.Exists(this.BLOBTemporaryDirectory) == true)
            {
                // Only files directly in the directory are deleted. A file that cannot be deleted
                // is logged and left, and Read goes on.
                var chunkFiles = Directory.GetFiles(this.BLOBTemporaryDirectory);
                foreach (var f in chunkFiles)
                {
                    try
                    {
                        File.Delete(f);
                    }
                    catch (Exception ex)
                    {
                        Helpers.LogError(string.Format("Failed to delete BLOB chunk file. {0}. Reason: {1}", f, ex.Message));
                    }
                }
            }
        }


        /// <summary>
        /// This property is not supported as it does not have value in calling context of the parser implementation.
        /// </summary>
        /// <exception cref="NotSupportedException"/>
        public int RecordsAffected
        {
            get
            {
                throw new NotSupportedException("Specified property is not supported.");
            }
        }

        /// <summary>
        /// This method closes the SQL Script reader file stream.
        /// </summary>
        public void Dispose()
        {
            // Close already releases the stream and clears the field when it was set. The second
            // block only handles a FileStream that Close left in place.
            Close();
            if (m_FileReader != null)
            {
                m_FileReader.Dispose();
                m_FileReader = null;
            }
        }

        /// <summary>
        /// This method defines the number of fields in the parsed statement.
        /// </summary>
        /// <exception cref="ParserException"/>
        public int FieldCount
        {
            get
            {
                // The number of fields is the column count of the current record, which follows
                // the column list or the table definition used for that INSERT.
                if (m_CurrentRecord == null)
                {
                    throw new ParserException("There is no data or the SQL Statement is not selected.");
                }
                return m_CurrentRecord.Columns.Count();
            }
        }

        /// <summary>
        /// This method gets the column value as a boolean at specified index.
        /// </summary>
        /// <param name="i">The index of the column in record for wich the value is calculated.</param>
        /// <returns>Returns the column type converted to boolean.</returns>
        public bool GetBoolean(int i)
        {
            // The typed getters convert whatever GetValue returns with Convert. For a column that
            // has chunk files, that is the ReadData result, not the column's Value.
            return Convert.ToBoolean(GetValue(i));
        }

        /// <summary>
        /// This method gets the value as a single byte value.
        /// </summary>
        /// <param name="i">The index of the column in record for wich the value is calculated.</param>
        /// <returns>Returns the column type converted to byte.</returns>
        public byte GetByte(int i)
        {
            return Convert.ToByte(GetValue(i));
        }

        /// <summary>
        /// This method gets the value as an byte array.
        /// </summary>
        /// <param name="i">The index of the column in record for wich the value is calculated.</param>
        /// <param name="fieldOffset">The located position inside the value from which the data will be returned.</param>
        /// <param name="buffer">The empty byte array buffer that will be filled at the end of the call.</param>
        /// <param name="bufferoffset">The bufer position where the function will insert the value.</param>
        /// <param name="length">The length of the bytes to copy in the buffer.</param>
        /// <returns>Returns the length of the bytes copied.</returns>
        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            // BLOB-typed columns are read through the column's ReadData at the given offset. Other
            // columns are turned into a byte array first and copied from there. Both paths return
            // -1 when the offset lies beyond the data.
            if (buffer == null)
            {
                throw new ArgumentNullException("The output buffer is not initialized");
            }

            long ret = 0;
            byte[] bufData = null;

            // IsBlob decides by type name alone, so a short nvarchar column is also read through
            // ReadData, even when it has no chunk files.
            if (IsBlob(i) == true)
            {
                var columnSize = m_CurrentRecord.Columns[i].GetTotalSize();

                // The offset is checked against GetTotalSize, which covers all chunk data. Reading
                // at or beyond that size returns -1, which tells a caller reading in blocks that
                // the data has ended.
                if (fieldOffset < columnSize)
                {
                    bufData = m_CurrentRecord.Columns[i].ReadData(fieldOffset, length);
                }
                else
                {
                    return -1;
                }

                if (bufData == null)
                {
                    return 0;
                }

                // The count copied is the length of the block ReadData returned, so the return
                // value tells the caller how far to move its offset.
                ret = bufData.LongLength;

                //------------------------
                Array.Copy(bufData, 0, buffer, bufferoffset, ret);
            }
            else
            {
                // Non-BLOB columns are turned into bytes by value type. byte arrays are used as
                // they are, and strings are encoded with m_Encoding. The spatial types are
                // serialized, and hierarchyid is written out as bytes. Any other type returns 0.
                object val = GetValue(i);

                if (val is byte[])
                {
                    bufData = val as byte[];
                }
                else if (val is string)
                {
                    string tempString = val as string;
                    byte[] tempBytes = m_Encoding.GetBytes(tempString);

                    bufData = new byte[tempBytes.Length];
                    Array.Copy(tempBytes, bufData, tempBytes.Length);
                }
                else if (val is Microsoft.SqlServer.Types.SqlGeography)
                {
                    bufData = ((Microsoft.SqlServer.Types.SqlGeography)val).Serialize().Value;
                }
                else if (val is Microsoft.SqlServer.Types.SqlGeometry)
                {
                    bufData = ((Microsoft.SqlServer.Types.SqlGeometry)val).Serialize().Value;
                }
                else if (val is Microsoft.SqlServer.Types.SqlHierarchyId)
                {
                    Microsoft.SqlServer.Types.SqlHierarchyId temp = (Microsoft.SqlServer.Types.SqlHierarchyId)val;

                    // The hierarchyid is written into a buffer of the requested length, and the
                    // stream position after Write gives the number of bytes produced. The result
                    // is trimmed to that size.
                    var tempBuffer = new byte[length];

                    MemoryStream ms = new MemoryStream(tempBuffer);

                    temp.Write(new BinaryWriter(ms));

                    bufData = new byte[ms.Position];

                    Array.Copy(tempBuffer, bufData, bufData.Length);
                }

                if (bufData == null)
                {
                    return 0;
                }

                // The copy length is the smallest of the buffer size, the requested length and the
                // bytes left after the offset. Example: 10 bytes of data, offset 4, length 100 and
                // a buffer of 100 give 6.
                ret = Math.Min(buffer.Length, length);

                ret = Math.Min(ret, bufData.Length - fieldOffset);

                // The copy happens only when the offset lies inside the data. Otherwise -1 is
                // returned.
                if (fieldOffset < bufData.Length)
                    Array.Copy(bufData, fieldOffset, buffer, bufferoffset, ret);
                else
                    ret = -1;
            }
            return ret;
        }

        /// <summary>
        /// Only an upper bound is checked on the index. The type name is compared in lower case, so
        /// NVARCHAR and nvarchar give the same answer.
        /// </summary>
        public bool IsBlob(int i)
        {
            if (i >= m_CurrentRecord.Columns.Count())
            {
                throw new ArgumentOutOfRangeException("The column index is out of bounds.");
            }

            bool ret = false;
            // These type names are treated as BLOB types, including varchar, nvarchar and binary
            // of any length. Their values go through the chunk reading path in GetBytes.
            switch (m_CurrentRecord.Columns[i].SQLDataTypeName.ToLower())
            {
                case "ntext":
                case "image":
                case "text":
                case "xml":
                case "varbinary":
                case "varchar":
                case "nvarchar":
                case "binary":
                    ret = true;
                    break;
                default:
                    ret = false;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// This method gets the column value at the specified index as a char. 
        /// </summary>
        /// <param name="i">The index of the column in record for wich the value is calculated.</param>
        /// <returns>Returns the value as a character.</returns>
        public char GetChar(int i)
        {
            // A string value gives its first character after an encoding round trip through
            // m_Encoding, and a char array gives its first element. Other values go through
            // Convert.ToChar.
            var l = GetValue(i);
            if (l is string)
            {
                var str = l as string;
                var byt = m_Encoding.GetBytes(str);
                var chars = m_Encoding.GetChars(byt);
                if (chars.Length > 0)
                {
                    return chars[0];
                }
            }
            else if (l is char[])
            {
                var chars = l as char[];
                if (chars.Length > 0)
                {
                    return chars[0];
                }
            }
            else
            {
                return Convert.ToChar(l);
            }
            // Reached only for an empty string or an empty char array. All other cases return
            // above or throw from Convert.ToChar.
            throw new Exception("Can't convert value to character.");
        }

        /// <summary>
        /// This method copies the characters of the column value at the specified index into the buffer.
        /// </summary>
        /// <returns>Returns the number of characters copied.</returns>
        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            // Only string and char array values are supported. Any other type returns 0 without
            // copying.
            if (buffer == null)
            {
                throw new ArgumentNullException("The output buffer is not initialized");
            }

            char[] bufData = null;
            var val = GetValue(i);

            if (val is char[])
            {
                bufData = val as char[];
            }
            else if (val is string)
            {
                string tempString = val as string;

                bufData = new char[tempString.Length];
                Array.Copy(tempString.ToCharArray(), bufData, tempString.Length);
            }

            if (bufData == null)
            {
                return 0;
            }

            // The copy length is the smallest of the buffer size, the requested length and the
            // characters left after the offset. Example: hello with offset 1, length 10 and a
            // buffer of 10 copies ello and returns 4.
            long ret = Math.Min(buffer.Length, length);

            ret = Math.Min(ret, bufData.Length - fieldoffset);

            // The copy length is reduced by fieldoffset, so the copy stays within the data.
            Array.Copy(bufData, fieldoffset, buffer, (long)bufferoffset, ret);

            return ret;

        }

        /// <summary>
        /// This method is not supported as it does not have value in calling context of the parser implementation.
        /// </summary>
        /// <exception cref="NotSupportedException"/>
        public IDataReader GetData(int i)
        {
            throw new NotSupportedException("Specified method is not supported.");
        }

        /// <summary>
        /// This method gets the SQL Data type as a string at the specified index of fields in the record.
        /// </summary>
        /// <param name="i">The index of the column in record for wich the value is calculated.</param>
        /// <returns>The current SQL Data type as a string.</returns>
        public string GetDataTypeName(int i)
        {
            // No record or index check is made here. A missing record or a bad index fails with
            // the runtime's own exception instead of ParserException.
            return (m_CurrentRecord.Columns[i].SQLDataTypeName);
        }

        /// <summary>
        /// This method gets the column value as a date time value.
        /// </summary>
        /// <param name="i">The index of the column in record for wich the value is calculated.</param>
        /// <returns>Returns the column type converted to date and time.</returns>
        public DateTime GetDateTime(int i)
        {
            return Convert.ToDateTime(GetValue(i));
        }

        /// <summary>
        /// This method gets the column value converted to decimal.
        /// </summary>
        public decimal GetDecimal(int i)
        {
            return Convert.ToDecimal(GetValue(i));
        }

        /// <summary>
        /// This method gets the column value converted to double.
        /// </summary>
        public double GetDouble(int i)
        {
            return Convert.ToDouble(GetValue(i));
        }

        /// <summary>
        /// This method gets the Native .Net field type of the specified field in the parsed statement.
        /// </summary>
        /// <param name="i">The index of the column in record for wich the value is calculated.</param>
        /// <returns>Returns the native System .Net data type as a field in the statement.</returns>
        /// <exception cref="ParserException" />
        public Type GetFieldType(int i)
        {
            CheckCurrentRecord();

            // The index is checked after the record check. The type returned is the .NET type
            // chosen when the value was converted, which for CLR columns is the spatial or
            // hierarchyid type.
            if (i < 0 || i > m_CurrentRecord.Columns.Count()) throw new ParserException("The index passed was outside the range of 0 through FieldCount.");
            return m_CurrentRecord.Columns[i].FieldType;
        }

        /// <summary>
        /// This method gets the column value converted to float.
        /// </summary>
        public float GetFloat(int i)
        {
            return Convert.ToSingle(GetValue(i));
        }

        /// <summary>
        /// This method gets the column value converted to Guid.
        /// </summary>
        public Guid GetGuid(int i)
        {
            // The value is turned into a string and parsed as a Guid, so it must hold a valid Guid
            // text.
            return new Guid(Convert.ToString(GetValue(i)));
        }

        /// <summary>
        /// This method gets the column value converted to a 16-bit integer.
        /// </summary>
        public Int16 GetInt16(int i)
        {
            return Convert.ToInt16(GetValue(i));
        }

        /// <summary>
        /// This method gets the column value converted to a 32-bit integer.
        /// </summary>
        public Int32 GetInt32(int i)
        {
            return Convert.ToInt32(GetValue(i));
        }

        /// <summary>
        /// This method gets the column value converted to a 64-bit integer.
        /// </summary>
        public Int64 GetInt64(int i)
        {
            return Convert.ToInt64(GetValue(i));
        }

        /// <summary>
        /// This method gets the column name at the specified index.
        /// </summary>
        /// <param name="i">The index of the column in record for wich the value is calculated or returned.</param>
        /// <returns>Returns the column name defined by the parsed statement.</returns>
        public string GetName(int i)
        {
            CheckCurrentRecord();
            if (i < 0 || i > m_CurrentRecord.Columns.Count()) throw new ParserException("The index passed was outside the range of 0 through FieldCount.");
            // Names are returned in record order, which is the order of the dictionary used when
            // the record was built.
            return m_CurrentRecord.Columns.Select(s => s.Name).ToList()[i];
        }

        /// <summary>
        /// This method gets the index of the field with the specified name in the return collection.
        /// </summary>
        /// <param name="name">The name of the field being searched in the return record.</param>
        /// <returns>Returns the index of the field if it exists, -1 otherwise.</returns>
        public int GetOrdinal(string name)
        {
            CheckCurrentRecord();
            // The match ignores case through ToLower on both sides, and -1 comes back when no
            // column has the name. Example: GetOrdinal("ID") finds a column named Id.
            return m_CurrentRecord.Columns.Select(s => s.Name.ToLower()).ToList().IndexOf(name.ToLower());
        }

        /// <summary>
        /// This method gets the value at the specified field index in the return collection as a string.
        /// </summary>
        /// <param name="i">The index of the column in record for wich the value is calculated.</param>
        /// <returns>Returns the column native value as a string.</returns>
        public string GetString(int i)
        {
            CheckCurrentRecord();
            if (i < 0 || i > m_CurrentRecord.Columns.Count()) throw new ParserException("The index passed was outside the range of 0 through FieldCount.");
            // The column's Value is returned as a string even when the column has chunk files.
            // BLOB content has to be read through GetValue or GetBytes.
            return Convert.ToString(m_CurrentRecord.Columns[i].Value);
        }

        /// <summary>
        /// This method gets the value at the specified field index in the return collection.
        /// </summary>
        /// <param name="i">The index of the column in record for wich the value is calculated.</param>
        /// <returns>Returns the column native value.</returns>
        public object GetValue(int i)
        {
            CheckCurrentRecord();
            if (i < 0 || i > m_CurrentRecord.Columns.Count()) throw new ParserException("The index passed was outside the range of 0 through FieldCount.");

            
            // A column with chunk files returns its whole data through ReadData from offset 0,
            // where -1 stands for the full length. Otherwise the converted value from the INSERT
            // is returned.
            if (m_CurrentRecord.Columns[i].DataFileChunks.Any())
            {
                return m_CurrentRecord.Columns[i].ReadData(0, -1);
            }
            else
            {
                return m_CurrentRecord.Columns[i].Value;
            }
        }

        /// <summary>
        /// This method copies the column values of the statement into the array.
        /// </summary>
        /// <param name="values"></param>
        /// <returns>Returns the number of values copied.</returns>
        public int GetValues(object[] values)
        {
            CheckCurrentRecord();
            // Copies as many values as both the array and the record can hold, and returns that
            // number, so a short array receives only the first columns.
            int minSize = Math.Min(values.Count(), m_CurrentRecord.Columns.Count());

            for (int i = 0; i < minSize; i++)
            {
                values[i] = GetValue(i);
            }

            return minSize;
        }

        /// <summary>
        /// This method checks if the value in the field is null at the specified index if the record.
        /// </summary>
        /// <param name="i">The index of the column in record for wich the value is calculated.</param>
        /// <returns>True if the value is null, otherwise false.</returns>
        public bool IsDBNull(int i)
        {
            CheckCurrentRecord();
            if (i < 0 || i > m_CurrentRecord.Columns.Count()) throw new ParserException("The index passed was outside the range of 0 through FieldCount.");
            // Only Value is tested. A column whose data comes from chunk files is reported by its
            // stored Value, not by its chunk content.
            return m_CurrentRecord.Columns[i].Value == null ? true : false;
        }

        /// <summary>
        /// This is the value of the field at the specified column name.
        /// </summary>
        /// <exception cref="ParserException"/>
        public object this[string name]
        {
            get
            {
                CheckCurrentRecord();
                // Unlike GetOrdinal, the name must match exactly, including case. The stored Value
                // is returned, without the chunk data.
                var col = (from w in m_CurrentRecord.Columns where w.Name == name select w).FirstOrDefault();
                if (col == null) throw new ParserException("No column with the specified name was found.");
                return col.Value;
            }
        }

        /// <summary>
        /// This is the value of the field at the specified column index.
        /// </summary>
        /// <exception cref="ParserException"/>
        public object this[int i]
        {
            get
            {
                CheckCurrentRecord();
                if (i < 0 || i > m_CurrentRecord.Columns.Count()) throw new ParserException("The index passed was outside the range of 0 through FieldCount.");
                // The stored Value is returned directly, without the chunk data that GetValue
                // would return.
                return m_CurrentRecord.Columns[i].Value;
            }
        }


        /// <summary>
        /// This method creates the SQL Table name as a string from the current record.
        /// </summary>
        /// <returns>Returns the current table name as a string.</returns>
        /// <exception cref="ArgumentNullException" />
        public string GetSQLTableName()
        {
            // Unlike the other getters, a missing record throws ArgumentNullException here, not
            // ParserException.
            if (m_CurrentRecord == null)
            {
                throw new ArgumentNullException("The current record is not initialized.");
            }

            // Each non-blank part is added with a trailing full stop, and the table part is added
            // without one.
            StringBuilder tableName = new StringBuilder();

            if (string.IsNullOrWhiteSpace(m_CurrentRecord.Server) == false)
            {
                tableName.AppendFormat("{0}.", m_CurrentRecord.Server);
            }
            if (string.IsNullOrWhiteSpace(m_CurrentRecord.Database) == false)
            {
                tableName.AppendFormat("{0}.", m_CurrentRecord.Database);
            }
            if (string.IsNullOrWhiteSpace(m_CurrentRecord.Schema) == false)
            {
                tableName.AppendFormat("{0}.", m_CurrentRecord.Schema);
            }
            if (string.IsNullOrWhiteSpace(m_CurrentRecord.Table) == false)
            {
                tableName.AppendFormat("{0}", m_CurrentRecord.Table);
            }

            // Trimming the trailing full stop covers records without a table part. Example:
            // database [db] and schema [dbo] with no table give [db].[dbo], and with table [T] the
            // result is [db].[dbo].[T].
            return tableName.ToString().Trim().TrimEnd('.');
        }
    }
}
