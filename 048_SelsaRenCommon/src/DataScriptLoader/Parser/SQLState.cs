namespace SelsaRen.Common.DataScriptLoader.Parser
{
	/// <summary>Defines the parser state in the internal SyntaxParser SQLLex() function..</summary>
	public enum SQLState
	{
		/// <summary>The state implies it is on the start state or is waiting from a lexer callback to parse some text.</summary>
		READY = 0,
		/// <summary>The state implies it has discovered the beginning of a multi-line comment section as a method to terminate the statement.</summary>
		COMMENT_SECTION = 1,
		/// <summary>The state implies it has discovered the beginning of an in-line comment section as a method to terminate the statement.</summary>
		INLINE_COMMENT_SECTION = 2,
		/// <summary>The state implies it has discovered the start of a new SQL Server Management Studio execution of SET statement.</summary>
		SET_SECTION = 3,
		/// <summary>The state implies it is processing an SQL Server Management Studio statement execution of SET statement.</summary>
		EXEC = 10,
		/// <summary>The state implies the new execution of SET statement was parsed and state machine is waiting for the SET statement contextual code analysis to be completed.</summary>
		BEGIN_EXEC,
		/// <summary>The state implies the SET statement contextual code analysis has started.</summary>
		EXEC_CONTENT,
		/// <summary>The state implies the the SET contextual code analysis has completed.</summary>
		END_EXEC,
		/// <summary>The state implies it has parsed the INSERT keyword.</summary>
		INSERT = 20,
		/// <summary>The state implies it has parsed and processed the TABLE source keyword following the INTO keyword in the INSERT statement.</summary>
		INTO,
		/// <summary>The state implies it has parsed and processed the server name in an SQL Server OLE DB connection host name.</summary>
		SERVER_NAME,
		/// <summary>The state implies it has parsed and processed the database name in an SQL Server OLE DB connection host name.</summary>
		DATABASE_NAME,
		/// <summary>The state implies it has parsed and processed the database schema name of the table.</summary>
		SCHEMA_NAME,
		/// <summary>The state implies it has parsed and processed the source table name in the INSERT command.</summary>
		TABLE_NAME,
		/// <summary>The state implies it is parsing the table column names following the INTO keyword in the INSERT command.</summary>
		BEGIN_COLUMNS,
		/// <summary>The state implies it is processing the SQL Server table column names following the INTO keyword in the INSERT command.</summary>
		COLUMNS_LIST,
		/// <summary>The state implies it has parsed and processed the last table column name following the INTO keyword in the INSERT command.</summary>
		END_COLUMNS,
		/// <summary>The state implies it has parsed and processed the VALUES keyword before the table value list in the INSERT command.</summary>
		VALUES,
		/// <summary>The state implies it is assigning a value to a column.</summary>
		CURRENT_VALUE,
		/// <summary>The state implies it is processing an expression that includes a value processed as expression.</summary>
		EXPRESSION = 31,
		/// <summary>The state implies it is processing a value following the ',' separator.</summary>
		NEXT_EXPRESSION,
		/// <summary>The state implies a value is processed in a multiple table row after the ',' separator.</summary>
		NEXT_VALUE = 33,
		/// <summary>The state implies the end of the table value list in the INSERT command.</summary>
		END_VALUES = 34,
		/// <summary>The state implies it has parsed and processed the DECLARE keyword in a variable declaration in the INSERT command.</summary>
		DECLARE = 35,
		/// <summary>The state implies it is parsing and processing a local variable declaration in the INSERT command.</summary>
		DECLARE_POINTER = 36,
		/// <summary>The state implies the syntax parser has identified a native datatype from a local variable declaration in the INSERT command Values.</summary>
		POINTER_DATATYPE = 37,
		/// <summary>Obsolete!</summary>
		COLUMN_NAME = 38,
		/// <summary>The state implies it is parsing and processing a NULL constant in the INSERT command.</summary>
		BEGIN_NULL = 40,
		/// <summary>The state implies it has parsed and processed a NULL constant in the INSERT command.</summary>
		END_NULL = 41,
		/// <summary>The state implies it has parsed and processed a TRUE constant in the INSERT command.</summary>
		TRUE = 42,
		/// <summary>The state implies it has parsed and processed a FALSE constant in the INSERT command.</summary>
		FALSE = 43,
		/// <summary>The state implies it is parsing and processing a binary constant expressed in hex or zeroes and ones format in the INSERT command.</summary>
		BINARY_CONSTANT = 50,
		/// <summary>The state implies it is parsing and processing a money constant in the INSERT command.</summary>
		MONEY_CONSTANT = 60,
		/// <summary>The state implies it is parsing and processing a string value constant in the INSERT command.</summary>
		STRING_CONSTANT = 70,
		/// <summary>The state implies it is parsing and processing a Unicode string value constant in the INSERT command.</summary>
		UNICODE_STRING_CONSTANT = 80,
		/// <summary>The state implies it is parsing and processing a number value constant in the INSERT command.</summary>
		NUMBER_CONSTANT = 90,
		/// <summary>The state implies it is parsing and processing a GEOGRAPHY native type value declaration in the INSERT command.</summary>
		GEOGRAPHY_CONSTANT = 91,
		/// <summary>The state implies it is parsing and processing a GEOMETRY native type value declaration in the INSERT command.</summary>
		GEOMETRY_CONSTANT = 92,
		/// <summary>The state implies it is parsing and processing an SQL Server geospatial statement identifier.</summary>
		GEO_SELECTOR = 93,
		/// <summary>The state implies it is defining an open encasing round bracket argument to different SQL Server user defined type spatial datatypes; '('.</summary>
		GEOGRAPHY_STATEMENT = 94,
		/// <summary>
		/// Between GEOGRAPHY_STATEMENT and END_GEOGRAPHY_CONTENT: the opening bracket and its
		/// content.
		/// </summary>
		BEGIN_GEOGRAPHY_CONTENT = 95,
		GEOGRAPHY_CONTENT = 96,
		/// <summary>The state implies it is defining a closing encasing round bracket argument to different SQL Server user defined type spatial datatypes; ')'.</summary>
		END_GEOGRAPHY_CONTENT = 97,
		/// <summary>
		/// BEGIN_GEOMETRY_CONTENT is 99 and GEOMETRY_CONTENT 100, matching the fixed 101 that
		/// follows.
		/// </summary>
		GEOMETRY_STATEMENT = 98, BEGIN_GEOMETRY_CONTENT,
		GEOMETRY_CONTENT,
		END_GEOMETRY_CONTENT = 101,
		/// <summary>
		/// Hierarchyid states run from 140 to 143.
		/// </summary>
		HIERARCHYID_STATEMENT = 140,
		BEGIN_HIERARCHYID_CONTENT,
		HIERARCHYID_CONTENT,
		END_HIERARCHYID_CONTENT,
		/// <summary>
		/// Cast states run 200 to 205; convert states restart at 210 to stay distinct.
		/// </summary>
		BEGIN_CAST = 200,
		CAST_EXPRESSION,
		CAST_DATA_TYPE,
		BEGIN_LENGTH_MODIFIER,
		END_LENGTH_MODIFIER,
		END_CAST,
		BEGIN_CONVERT = 210,
		CONVERT_DATATYPE,
		BEGIN_CONVERT_LENGTH,
		END_CONVERT_LENGTH,
		CONVERT_EXPRESSION,
		CONVERT_STYLE,
		END_CONVERT,
		/// <summary>
		/// Values from BEGIN_TEXT_SECTION follow on 221 in order, so END_WRITE is 237 and 238 is
		/// unused before IDENTITY_INSERT.
		/// </summary>
		BEGIN_NESTED_EXPRESSION = 220,
		/// <summary>The UPDATETEXT command is used for storing data that is split in chunks.</summary>
		BEGIN_TEXT_SECTION = 221,
		TEXT_SECTION,
		UPDATE_TEXT,
		DEST_TEXT_POINTER,
		DEST_TEXT_POINTER_NAME,
		/// <summary>
		/// Offset and delete length captured here are passed as text to the chunk insert and delete
		/// handling.
		/// </summary>
		INSERT_OFFSET,
		DELETE_LENGTH,
		TEXT_TO_INSERT,
		UPDATE,
		UPDATE_SET,
		UPDATE_WRITE,
		UPDATE_BEGIN_WRITE,
		BEGIN_WRITE,
		WRITE_VALUE,
		WRITE_OFFSET,
		WRITE_LENGTH,
		END_WRITE,
		/// <summary>
		/// Fixed at 239 so the XML schema states after it take 240 to 242.
		/// </summary>
		IDENTITY_INSERT = 239,
		BEGIN_CONVERT_XML_SCHEMA,
		BEGIN_CAST_XML_SCHEMA,
		END_XML_SCHEMA
	}

}
