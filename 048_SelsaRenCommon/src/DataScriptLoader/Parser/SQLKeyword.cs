namespace SelsaRen.Common.DataScriptLoader.Parser
{
	/// <summary>Defines the token type in the internal SyntaxParser SQLLex() function..</summary>
	/// <remarks>The enumeration defines the state machine transitions when the syntax analyzer extract and process SQL keywords and native
	///          tokens in the sourece text.</remarks>
	public enum SQLKeyword
	{
		/// <summary>The token is not defined or the state machine is not running.</summary>
		None = 0,
		/// <summary>Switch is unconditional to the current state.</summary>
		Any = 1,
		/// <summary>Start of the in-line comment; '--'.</summary>
		INLINE_COMMENT = 2,
		/// <summary>Start of the multi-line comment; '/*'.</summary>
		BEGIN_MULTILINE_COMMENT = 3,
		/// <summary>End of the multi-line comment; '*/'.</summary>
		END_MULTILINE_COMMENT = 4,
		/// <summary>New line; CRLF.</summary>
		NEWLINE = 5,
		/// <summary>A tab, a form feed, or a single space.</summary>
		WHITESPACE = 6,
		/// <summary>End of the statement terminator WHERE the state machine is running; ';'.</summary>
		SEMICOLON = 7,
		/// <summary>Comma and field/attribute/parameter/argument seperator; ','.</summary>
		COMMA = 8,
		/// <summary>Period: '.'.</summary>
		FULL_STOP = 9,
		/// <summary>;'_'</summary>
		UNDERSCORE = 10,
		/// <summary>Start or end of the string value constant; '\''</summary>
		APOSTROPHE = 11,
		/// <summary>Start or end of the Unicode string value constant '"'.</summary>
		QUOTATION_MARK = 12,
		/// <summary>Start a nested argument; grouping in reverse polish notation; '('.</summary>
		LEFT_PARENTHESIS = 13,
		/// <summary>The closing parenthesis; ')'.</summary>
		RIGHT_PARENTHESIS = 14,
		/// <summary>A left bracket quoted identifier or symbol quoted identifier; '['.</summary>
		LEFT_SQUARE_BRACKET = 15,
		/// <summary>End of the quoted identifier; ']'.</summary>
		RIGHT_SQUARE_BRACKET = 16,
		/// <summary>SET value operator; '='.</summary>
		EQUALS = 17,
		/// <summary>The statement pointer operator; '@'.</summary>
		POINTER = 18,
		/// <summary>Addition operator or artimetic operator; '+'.</summary>
		PLUS = 19,
		/// <summary>Substracting operator, artimetic or sign; '-'.</summary>
		MINUS = 20,
		/// <summary>Multiplication operator; '*'.</summary>
		MUL = 21,
		/// <summary>Division operator; '/'.</summary>
		DIV = 22,
		/// <summary>Join or combinator operator AND.</summary>
		AND = 23,
		/// <summary>Join or combinator operator OR.</summary>
		OR = 24,
		/// <summary>Statement attribute reference.</summary>
		AS = 25,
		/// <summary>
		/// No value fixed after 27 until GO; 28 and 29 are unused.
		/// </summary>
		COLON = 26,
		EXPONENT = 27,
		/// <summary>;GO.</summary>
		GO = 30,
		EXEC,
		/// <summary>
		/// EXECUTE shares EXEC's value, so both parse to the same keyword and INSERT continues from
		/// it.
		/// </summary>
		EXECUTE = EXEC,
		INSERT,
		INTO,
		VALUES,
		UPDATE,
		SET,
		WHERE,
		DECLARE,
		SELECT,
		FROM,
		UPDATETEXT,
		ON,
		OFF,
		NULL,
		TRUE,
		FALSE,
		CAST,
		CONVERT,
		WRITE,
		/// <summary>
		/// PREFIX_UNICODE_STRING resets numbering to 50, so GEOGRAPHY is 53 and GEOMETRY 54.
		/// </summary>
		PREFIX_UNICODE_STRING = 50,
		PREFIX_BINARY_CONSTANT,
		PREFIX_MONEY_CONSTANT,
		GEOGRAPHY, //53
		GEOMETRY, //54
		/// <summary>
		/// These fixed values leave the gap where the DT_ members follow from 60.
		/// </summary>
		GEOM_STGeomFromText = 102,
		GEOG_STGeomFromText = 103,
		GEOM_STPointFromText = 104,
		GEOG_STPointFromText = 105,
		HIERARCHYID_Parse = 106,
		/// <summary>
		/// DT_bigint restarts at 60; the DT_ run ends at 92, and IDENTITY_INSERT, CONTENT and
		/// DOCUMENT follow as 93 to 95.
		/// </summary>
		DT_bigint = 60, DT_bit, DT_decimal, DT_int, DT_money,
		DT_numeric, DT_smallint, DT_smallmoney, DT_tinyint, DT_float,
		DT_real, DT_date, DT_datetime2, DT_datetime, DT_datetimeoffset,
		DT_smalldatetime, DT_time, DT_char, DT_text, DT_varchar,
		DT_nchar, DT_nvarchar, DT_ntext, DT_binary, DT_image,
		DT_varbinary, DT_timestamp, DT_hierarchyid, DT_sql_variant, DT_uniqueidentifier,
		DT_xml, DT_geography, DT_geometry,
		IDENTITY_INSERT,
		CONTENT,
		DOCUMENT
	}
}
