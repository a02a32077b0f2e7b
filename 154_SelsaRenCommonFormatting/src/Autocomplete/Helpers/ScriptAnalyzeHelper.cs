/*
 * Reads SQL variable declarations from a stream of grammar terminals to collect names, data types
 * and table-variable columns for autocomplete. Every reader skips whitespace and comment tokens,
 * then tries to match a pattern. It brackets each attempt with a recovery point on the shared
 * enumerator: it commits when the pattern matches, and rolls back when it does not, so the
 * caller's position is kept. TryParseVariableType is the entry point. It reads an optional AS,
 * then either a TABLE column list or a scalar type, where the type is a name from
 * TryReadSqlTypeName plus an optional bracketed suffix from TryReadSqlTypePrecision.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Globalization;
using System.Linq;
using Location = SelsaRen.Common.Formatting.SyntaxHighlighting.Location;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
	internal static class ScriptAnalyzeHelper
	{
		/// <summary>
		/// Filled on first access to FirstKeywordIntoStatement and reused after that.
		/// </summary>
		private static BitSet s_firstKeywordIntoStatement;

		/// <summary>
		/// Set of terminal codes that TryReadTableType treats as the start of a new statement,
		/// which ends the scan of a table column list.
		/// </summary>
		public static BitSet FirstKeywordIntoStatement
		{
			get
			{
				// The set is built lazily on the first read. Later reads return the same cached
				// BitSet instance.
				if (s_firstKeywordIntoStatement == null)
				{
					s_firstKeywordIntoStatement =
						new BitSet();
					s_firstKeywordIntoStatement.SetBit(792);
					s_firstKeywordIntoStatement.SetBit(464);
					s_firstKeywordIntoStatement.SetBit(1549);
					s_firstKeywordIntoStatement.SetBit(1368);
					s_firstKeywordIntoStatement.SetBit(1372);
					s_firstKeywordIntoStatement.SetBit(1233);
					s_firstKeywordIntoStatement.SetBit(1387);
					s_firstKeywordIntoStatement.SetBit(894);
					s_firstKeywordIntoStatement.SetBit(1224);
					s_firstKeywordIntoStatement.SetBit(1603);
					s_firstKeywordIntoStatement.SetBit(1545);
					s_firstKeywordIntoStatement.SetBit(543);
					s_firstKeywordIntoStatement.SetBit(1167);
					s_firstKeywordIntoStatement.SetBit(796);
					s_firstKeywordIntoStatement.SetBit(1284);
					s_firstKeywordIntoStatement.SetBit(560);
					s_firstKeywordIntoStatement.SetBit(234);
					s_firstKeywordIntoStatement.SetBit(1316);
					s_firstKeywordIntoStatement.SetBit(1292);
					s_firstKeywordIntoStatement.SetBit(316);
					s_firstKeywordIntoStatement.SetBit(1094);
					s_firstKeywordIntoStatement.SetBit(303);
					s_firstKeywordIntoStatement.SetBit(542);
					s_firstKeywordIntoStatement.SetBit(722);
					s_firstKeywordIntoStatement.SetBit(293);
					s_firstKeywordIntoStatement.SetBit(222);
					s_firstKeywordIntoStatement.SetBit(1273);
					s_firstKeywordIntoStatement.SetBit(693);
					s_firstKeywordIntoStatement.SetBit(695);
					s_firstKeywordIntoStatement.SetBit(1283);
					s_firstKeywordIntoStatement.SetBit(257);
					s_firstKeywordIntoStatement.SetBit(861);
					s_firstKeywordIntoStatement.SetBit(1543);
					s_firstKeywordIntoStatement.SetBit(557);
					s_firstKeywordIntoStatement.SetBit(986);
					s_firstKeywordIntoStatement.SetBit(1594);
					s_firstKeywordIntoStatement.SetBit(794);
					s_firstKeywordIntoStatement.SetBit(793);
					s_firstKeywordIntoStatement.SetBit(247);
					s_firstKeywordIntoStatement.SetBit(338);
					s_firstKeywordIntoStatement.SetBit(1204);
					s_firstKeywordIntoStatement.SetBit(1281);
					s_firstKeywordIntoStatement.SetBit(834);
					s_firstKeywordIntoStatement.SetBit(1592);
					s_firstKeywordIntoStatement.SetBit(265);
					s_firstKeywordIntoStatement.SetBit(353);
					s_firstKeywordIntoStatement.SetBit(82);
					s_firstKeywordIntoStatement.SetBit(1094);
					s_firstKeywordIntoStatement.SetBit(303);
					s_firstKeywordIntoStatement.SetBit(669);
					s_firstKeywordIntoStatement.SetBit(577);
					s_firstKeywordIntoStatement.SetBit(1344);
					s_firstKeywordIntoStatement.SetBit(1231);
					s_firstKeywordIntoStatement.SetBit(789);
					s_firstKeywordIntoStatement.SetBit(1013);
					s_firstKeywordIntoStatement.SetBit(677);
					s_firstKeywordIntoStatement.SetBit(1583);
					s_firstKeywordIntoStatement.SetBit(1514);
					s_firstKeywordIntoStatement.SetBit(51);
					s_firstKeywordIntoStatement.SetBit(588);
					s_firstKeywordIntoStatement.SetBit(1341);
				}

				return s_firstKeywordIntoStatement;
			}
		}

		/// <summary>
		/// Skip whitespace and comments, return true only if a new line is reached during the skip
		/// </summary>
		/// <param name="terminalEnumerator">Terminal enumerator</param>
		/// <returns>True if new line is returned during the skipping, otherwise false</returns>
		internal static bool SkipWhiteSpacesAndComments(
			BaseTerminalEnumerator terminalEnumerator)
		{
			// Only two kinds of token set this flag. Code 4 always counts as a line break. Code 2
			// counts only when its text holds '\r' or '\n'. Code 5 never sets it.
			bool newLineReached = false;

			while (true)
			{
				TerminalToken t = terminalEnumerator.Current;

				if (t != null)
				{
					int terminalCode = t.Symbol.Index;

					// whitespace, new line or comment
					if (terminalCode == 4 ||
						terminalCode == 2 ||
						terminalCode == 5)
					{
						// if comment contains \r\n or \n\r
						// or just regular \n then set actual newline
						if (terminalCode == 4 ||
						   (terminalCode == 2 && t.Text.IndexOfAny(new char[] { '\r', '\n' }) >= 0))
						{
							newLineReached = true;
						}
					}
					else
					{
						break;
					}
				}

				// Index 0 is the end-of-input terminal (see TryReadTableType), so the skip stops
				// there. It also stops when the enumerator can't advance, leaving Current on the
				// last token reached.
				if (!terminalEnumerator.MoveNext() || terminalEnumerator.Current?.Symbol.Index == 0)
					break;
			}

			return newLineReached;
		}

		/// <summary>
		/// Called with the enumerator on the variable's token. It returns a TableVariable when
		/// TABLE follows, otherwise a Variable whose Type is the read SQL type or the unknown-type
		/// resource. Both paths commit the recovery point, so the enumerator always ends after what
		/// was read.
		/// </summary>
		internal static Variable TryParseVariableType(
			string variable,
			Location location,
			BaseTerminalEnumerator terminalEnumerator)
		{
			terminalEnumerator.AddRecoveryPoint();

			// Steps off the variable token itself before looking for AS or the type.
			terminalEnumerator.MoveNext();
			SkipWhiteSpacesAndComments(terminalEnumerator);

			//optional "AS"
			if (terminalEnumerator.Current.Symbol.Index == 156) // AS
			{
				terminalEnumerator.MoveNext();
				SkipWhiteSpacesAndComments(terminalEnumerator);
			}

			// is table variable
			if (terminalEnumerator.Current.Symbol.Index == 1470) // TABLE
			{
				terminalEnumerator.MoveNext();
				SkipWhiteSpacesAndComments(terminalEnumerator);

				// For "@t AS TABLE (a int, b varchar(10))", this yields a TableVariable whose
				// columns are a:int and b:varchar(10).
				TableVariable tableVariable = new TableVariable(variable, location);
				TryReadTableType(tableVariable, terminalEnumerator);

				terminalEnumerator.CommitToRecoveryPoint();
				return tableVariable;
			}
			else // is simple variable
			{
				Variable newVariable = new Variable(variable, location);

				// For "@x nvarchar(50)", the result is "nvarchar(50)". A null result falls back to
				// the unknown-type text.
				string variableSqlType = TryReadSqlType(terminalEnumerator);

				if (variableSqlType != null)
				{
					newVariable.Type = variableSqlType;
				}
				else
				{
					newVariable.Type = AutocompleteResource.COLUMN_UNKNOWN_TYPE;
				}

				terminalEnumerator.CommitToRecoveryPoint();
				return newVariable;
			}
		}

		/// <summary>
		/// Skips leading whitespace and comment tokens and stops at the first other token. If that
		/// token is an identifier, it returns the unquoted text and leaves the enumerator just past
		/// it. Otherwise it rolls back and returns null, so a failed read consumes nothing.
		/// </summary>
		internal static string TryReadIdentifier(
			BaseTerminalEnumerator terminalEnumerator)
		{
			string identifier = null;

			terminalEnumerator.AddRecoveryPoint();

			bool identifierEnded = false;
			// A Current that is already at end of input (index 0) skips the loop, which leaves
			// identifier null and rolls back.
			while (terminalEnumerator.Current.Symbol.Index != 0)
			{
				int terminalCode = terminalEnumerator.Current.Symbol.Index;

				// whitespace, new line or comment
				if (terminalCode == 4 ||
					terminalCode == 2 ||
					terminalCode == 5)
				{
					//skip whitespace and comment
				}
				else
				{
					identifierEnded = true;

					if (TerminalsHelper.IsIdentifierToken(terminalEnumerator.Current))
					{
						identifier = StringHelper.UnquoteObjectName(terminalEnumerator.Current.Text);
					}
				}

				//stop if identifier ended
				if (identifierEnded)
					break;

				if (!terminalEnumerator.MoveNext())
					break;
			}

			//if identifier is read then move to next token
			if (identifier != null)
			{
				terminalEnumerator.CommitToRecoveryPoint();
				terminalEnumerator.MoveNext();
			}
			else
			{
				terminalEnumerator.RollbackToRecoveryPoint();
			}

			return identifier;
		}

		/// <summary>
		/// Joins the type name and its bracketed suffix, so "decimal ( 10 , 2 )" becomes
		/// "decimal(10, 2)". It returns null only when no type name is found. The suffix reader
		/// returns an empty string when there is no bracket, so plain names stay unchanged.
		/// </summary>
		internal static string TryReadSqlType(BaseTerminalEnumerator terminalEnumerator)
		{
			string sqlTypeName = TryReadSqlTypeName(terminalEnumerator);

			if (sqlTypeName != null)
			{
				string sqlTypeParams = TryReadSqlTypePrecision(terminalEnumerator);

				if (sqlTypeParams != null)
					sqlTypeName += sqlTypeParams;
			}

			return sqlTypeName;
		}

		/// <summary>
		/// Consumes an optional ")" after whitespace and comments. When none is there, the rollback
		/// leaves the enumerator exactly where it was.
		/// </summary>
		private static void ProcessCloseBracket(BaseTerminalEnumerator terminalEnumerator)
		{
			terminalEnumerator.AddRecoveryPoint();

			SkipWhiteSpacesAndComments(terminalEnumerator);

			if (terminalEnumerator.Current.Symbol.Index == 17) // CloseBracket
			{
				terminalEnumerator.MoveNext();
				terminalEnumerator.CommitToRecoveryPoint();
				return;
			}

			terminalEnumerator.RollbackToRecoveryPoint();
		}

		/// <summary>
		/// Reads one "name type" column and adds it to tableVariable. lastAddedCol gets the column
		/// name, or string.Empty when nothing was added, and TryReadTableType uses it to match a
		/// later IDENTITY.
		/// </summary>
		private static void TryReadColumnDefinition(TableVariable tableVariable, BaseTerminalEnumerator terminalEnumerator, out string lastAddedCol)
		{
			terminalEnumerator.AddRecoveryPoint();

			bool success = false;
			lastAddedCol = string.Empty;

			SkipWhiteSpacesAndComments(terminalEnumerator);

			switch (terminalEnumerator.Current.Symbol.Index)
			{
				// These three terminal codes are never treated as a column name: the read fails
				// and rolls back.
				case 283:
				case 1165:
				case 1535:
					break;

				default:
					string colName = TryReadIdentifier(terminalEnumerator);
					if (colName != null)
					{
						lastAddedCol = colName;
						// A column with no readable type is still added, with the unknown-type
						// text as its type.
						string sqlType = TryReadSqlType(terminalEnumerator) ?? AutocompleteResource.COLUMN_UNKNOWN_TYPE;
						tableVariable.Columns.Add(new TableVariableColumn(colName, sqlType));
						success = true;
					}
					break;
			}

			if (success)
			{
				terminalEnumerator.CommitToRecoveryPoint();
			}
			else
			{
				terminalEnumerator.RollbackToRecoveryPoint();
			}
		}

		/// <summary>
		/// Joins identifiers and dots into one dotted name. Tokens dbo, ., t give "dbo.t". Any
		/// other token stops the read, as does an identifier that doesn't follow a dot, or SELECT
		/// after a line break. It returns null when nothing was read.
		/// </summary>
		private static string TryReadObjectName(BaseTerminalEnumerator terminalEnumerator)
		{
			string objectName = string.Empty;

			terminalEnumerator.AddRecoveryPoint();

			// Tracks whether the whitespace before the next token had a line break, for the SELECT
			// check below.
			bool newLineSkipped = SkipWhiteSpacesAndComments(terminalEnumerator);

			//read identifiers separated by dots until something other than identifier is found.
			while (terminalEnumerator.Current != null)
			{
				int terminalCode = terminalEnumerator.Current.Symbol.Index;

				bool isIdentifier = TerminalsHelper.IsIdentifierToken(terminalEnumerator.Current);

				if ((!isIdentifier && terminalCode != 21) || //NonIdentifier keyword or not a dot
					(isIdentifier && !string.IsNullOrEmpty(objectName) && !objectName.EndsWith(".", StringComparison.Ordinal)) || //identifier not after dot
					(terminalCode == 792 /*SELECT*/ && newLineSkipped)) //object name cannot be SELECT and last read space is a new line.
					break;

				// Dot tokens (code 21) are appended too, which is how the EndsWith(".") test tells
				// a following identifier is allowed.
				objectName += StringHelper.UnquoteObjectName(terminalEnumerator.Current.Text);

				terminalEnumerator.MoveNext();
				// Each accepted token is committed and a fresh recovery point is opened. The final
				// rollback below therefore only undoes the trailing whitespace skip, not the name.
				terminalEnumerator.CommitToRecoveryPoint();
				terminalEnumerator.AddRecoveryPoint();

				newLineSkipped = SkipWhiteSpacesAndComments(terminalEnumerator);
			}

			terminalEnumerator.RollbackToRecoveryPoint();

			if (!string.IsNullOrEmpty(objectName))
				return objectName;

			return null;
		}

		/// <summary>
		/// Maps multi-word SQL type spellings onto one name: BINARY VARYING gives "varbinary", CHAR
		/// or CHARACTER VARYING gives "varchar", NATIONAL CHAR VARYING gives "nvarchar", NATIONAL
		/// TEXT gives "ntext", and DOUBLE PRECISION gives "double". Any other start is read as a
		/// dotted object name. An empty result rolls back to the start and returns null.
		/// </summary>
		private static string TryReadSqlTypeName(BaseTerminalEnumerator terminalEnumerator)
		{
			string sqlTypeName = string.Empty;

			terminalEnumerator.AddRecoveryPoint();

			SkipWhiteSpacesAndComments(terminalEnumerator);

			int terminalCode = terminalEnumerator.Current.Symbol.Index;

			// varbinary [ ( n | max ) ]  |   binary [ ( n ) ]
			switch (terminalCode)
			{
				// BINARY
				case 237:
					terminalEnumerator.MoveNext();
					//VARYING
					terminalEnumerator.AddRecoveryPoint();
					SkipWhiteSpacesAndComments(terminalEnumerator);
					// A nested recovery point makes VARYING optional. Without it the enumerator
					// stays just after BINARY, and the type is "binary".
					if (terminalEnumerator.Current.Symbol.Index == 1571/*VARYING*/)
					{
						terminalEnumerator.CommitToRecoveryPoint();
						sqlTypeName = "varbinary";
						terminalEnumerator.MoveNext();
					}
					else
					{
						terminalEnumerator.RollbackToRecoveryPoint();
						sqlTypeName = "binary";
					}
					break;

				// character [ ( n | max ) ] |    char [ ( n ) ]
				case 280: // CHAR
				case 281: // CHARACTER
					terminalEnumerator.MoveNext();
					terminalEnumerator.AddRecoveryPoint();
					SkipWhiteSpacesAndComments(terminalEnumerator);
					if (terminalEnumerator.Current.Symbol.Index  == 1571/*VARYING*/)
					{
						terminalEnumerator.CommitToRecoveryPoint();
						sqlTypeName = "varchar";
						terminalEnumerator.MoveNext();
					}
					else
					{
						terminalEnumerator.RollbackToRecoveryPoint();
						sqlTypeName = "char";
					}
					break;

				// double precision
				case 587: // DOUBLE
					// PRECISION is consumed when present, but the name stays "double" either way.
					sqlTypeName = "double";
					terminalEnumerator.MoveNext();

					terminalEnumerator.AddRecoveryPoint();
					SkipWhiteSpacesAndComments(terminalEnumerator);
					if (terminalEnumerator.Current.Symbol.Index == 1162/*PRECISION*/)
					{
						terminalEnumerator.CommitToRecoveryPoint();
						terminalEnumerator.MoveNext();
					}
					else
					{
						terminalEnumerator.RollbackToRecoveryPoint();
					}

					break;

				// national character varying | national char varying
				case 1022: // NATIONAL
					terminalEnumerator.MoveNext();

					terminalEnumerator.AddRecoveryPoint();
					SkipWhiteSpacesAndComments(terminalEnumerator);
					switch (terminalEnumerator.Current.Symbol.Index)
					{
						// CHAR | CHARACTER
						case 280:
						case 281:
							terminalEnumerator.CommitToRecoveryPoint();
							terminalEnumerator.MoveNext();
							terminalEnumerator.AddRecoveryPoint();
							SkipWhiteSpacesAndComments(terminalEnumerator);
							// The first nested point was already committed after CHAR, so a
							// missing VARYING only rolls back the whitespace skip, and the result
							// is "nchar".
							if (terminalEnumerator.Current.Symbol.Index == 1571/*VARYING*/)
							{
								sqlTypeName = "nvarchar";
								terminalEnumerator.CommitToRecoveryPoint();
								terminalEnumerator.MoveNext();
							}
							else
							{
								terminalEnumerator.RollbackToRecoveryPoint();
								sqlTypeName = "nchar";
							}
							break;

						// TEXT
						case 1482:
							sqlTypeName = "ntext";
							terminalEnumerator.CommitToRecoveryPoint();
							terminalEnumerator.MoveNext();
							break;

						default:
							terminalEnumerator.RollbackToRecoveryPoint();
							// NATIONAL followed by anything else still yields "national" and steps
							// one token past the rolled-back position.
							sqlTypeName = "national";
							terminalEnumerator.MoveNext();
							break;
					}
					break;

				// type taken as written
				case 420:
				// These codes take the token's text as written, so the original case of the source
				// is kept.
				case 1482: // TEXT
					sqlTypeName = terminalEnumerator.Current.Text;
					terminalEnumerator.MoveNext();
					break;

				default:
					sqlTypeName = TryReadObjectName(terminalEnumerator);
					break;
			}

			if (string.IsNullOrEmpty(sqlTypeName))
			{
				terminalEnumerator.RollbackToRecoveryPoint();
				return null;
			}

			terminalEnumerator.CommitToRecoveryPoint();
			return sqlTypeName;
		}

		/// <summary>
		/// Returns the bracketed suffix of a type: "(10)", "(10, 2)" or "(max)". For codes 335 or
		/// 586, it returns the upper-cased symbol name plus an optional dotted name. It returns
		/// string.Empty when no "(" follows. In that case the whitespace skip is rolled back.
		/// </summary>
		private static string TryReadSqlTypePrecision(BaseTerminalEnumerator terminalEnumerator)
		{
			string sqlTypePrecision = string.Empty;

			terminalEnumerator.AddRecoveryPoint();

			SkipWhiteSpacesAndComments(terminalEnumerator);

			if (terminalEnumerator.Current.Symbol.Index == 16) // OpenBracket
			{
				terminalEnumerator.MoveNext();
				SkipWhiteSpacesAndComments(terminalEnumerator);

				string precision;
				int terminalCode = terminalEnumerator.Current.Symbol.Index;

				switch (terminalCode)
				{
					case 335:
					case 586:
						// The text comes from the grammar symbol's name, not the token text, and
						// is upper-cased. A following name is appended after a space, for example
						// "(NAME x)".
						sqlTypePrecision = string.Format(CultureInfo.InvariantCulture, "({0}", terminalEnumerator.Current.Symbol.Name.ToUpperInvariant());
						terminalEnumerator.MoveNext();
						precision = TryReadObjectName(terminalEnumerator);
						if (precision != null)
							sqlTypePrecision = string.Format(CultureInfo.InvariantCulture, "{0} {1})", sqlTypePrecision, precision); //add space before closing bracket. There is a space in .tt file.
						else
							sqlTypePrecision += ")";
						ProcessCloseBracket(terminalEnumerator);
						break;

					// Code 863 is the token accepted as a size. Its text is copied, so "( 10 )"
					// becomes "(10)".
					case 863:
						sqlTypePrecision = "(" + terminalEnumerator.Current.Text;
						terminalEnumerator.MoveNext();
						terminalEnumerator.AddRecoveryPoint();
						SkipWhiteSpacesAndComments(terminalEnumerator);
						switch (terminalEnumerator.Current.Symbol.Index)
						{
							case 17: // CloseBracket
								sqlTypePrecision += ")";
								terminalEnumerator.MoveNext();
								terminalEnumerator.CommitToRecoveryPoint();
								break;
							case 20: // Comma
								sqlTypePrecision += ",";
								terminalEnumerator.CommitToRecoveryPoint();
								terminalEnumerator.MoveNext();
								terminalEnumerator.AddRecoveryPoint();
								SkipWhiteSpacesAndComments(terminalEnumerator);
								// Only a second 863 token completes the pair. Otherwise the suffix
								// stays as "(10," and the enumerator rolls back to just after the
								// comma.
								if (terminalEnumerator.Current.Symbol.Index == 863)
								{
									sqlTypePrecision = string.Format(CultureInfo.InvariantCulture, "{0} {1})", sqlTypePrecision, terminalEnumerator.Current.Text); //add space before closing bracket. There is a space in .tt file.
									terminalEnumerator.MoveNext();
									ProcessCloseBracket(terminalEnumerator);
									terminalEnumerator.CommitToRecoveryPoint();
								}
								else
								{
									terminalEnumerator.RollbackToRecoveryPoint();
								}
								break;
							default:
								sqlTypePrecision += ")";
								terminalEnumerator.RollbackToRecoveryPoint();
								break;
						}
						break;

					// ( max )
					default:
						// The "max" test ignores case, but the token's own text is used, so "MAX"
						// gives "(MAX)". For any other token the suffix stays empty, and the "("
						// is still consumed by the commit below.
						if (string.Equals(terminalEnumerator.Current.Text, "max", StringComparison.OrdinalIgnoreCase))
						{
							sqlTypePrecision = string.Format(CultureInfo.InvariantCulture, "({0})", terminalEnumerator.Current.Text);
							terminalEnumerator.MoveNext();
							ProcessCloseBracket(terminalEnumerator);
						}
						break;
				}

				terminalEnumerator.CommitToRecoveryPoint();
				return sqlTypePrecision;
			}

			terminalEnumerator.RollbackToRecoveryPoint();
			return sqlTypePrecision;
		}

		/// <summary>
		/// Expects the enumerator on "(". It walks the column list one token at a time, adding a
		/// column after the opening bracket and after each comma at depth 1. It stops when the
		/// brackets balance, at end of input, or on a statement-start keyword. The recovery point
		/// is always committed, so tokens scanned are kept consumed.
		/// </summary>
		private static void TryReadTableType(TableVariable tableVariable, BaseTerminalEnumerator terminalEnumerator)
		{
			terminalEnumerator.AddRecoveryPoint();

			if (terminalEnumerator.Current.Symbol.Index == 16) //(
			{
				terminalEnumerator.MoveNext();

				// Bracket string, follow up until this depth is zero, meaning the whole rowset has been parsed
				int bracketDepth = 1;

				// True so that the first column is read directly after the opening bracket.
				bool doForceNextColumn = true;

				bool rowsetNotYetEnded = true;

				// Last table variable to prevent helper colum with table column that has the same name
				string lastAddedColumn = string.Empty;

                // Index 0 is end of input. The rowset flag ends the walk early when the brackets
                // balance or a statement keyword is met.
                while (terminalEnumerator.Current.Symbol.Index != 0 /*EOF*/ & rowsetNotYetEnded)
				{
					// Add a column
					if (doForceNextColumn)
					{
						// After a column is read, Current is the first token after its type. The
						// switch below then still sees a closing ")" or "," that follows directly.
						TryReadColumnDefinition(tableVariable, terminalEnumerator, out lastAddedColumn);
						doForceNextColumn = false;
					}

					switch (terminalEnumerator.Current.Symbol.Index)
					{
						case 830: //IDENTITY
							// Columns are matched by exact name. So in "(id int IDENTITY(1,1),
							// ...)", the column id is marked, and the commas inside "(1,1)" are at
							// depth 2 and don't start a column.
							TableVariableColumn identityColumn = tableVariable.Columns.Find(x => x.Name == lastAddedColumn);
							if (identityColumn != null)
								identityColumn.IsIdentity = true;
							break;

						// Open bracket - raise the depth
						case 16: // OpenBracket
							bracketDepth++;
							break;

						// close bracket
						case 17: // CloseBracket
							bracketDepth--;

							if (bracketDepth == 0)
							{
								rowsetNotYetEnded = false;
							}
							break;

						// column delimiter
						case 20: // COMMA
							// Only commas at the list's own level separate columns. Commas inside
							// a type suffix or a default value are nested deeper.
							if (bracketDepth == 1)
							{
								doForceNextColumn = true;
							}
							break;
						case 18:
						case 19:
							break;
					}

					// Checked after the switch, so a statement-start keyword inside the list also
					// ends the scan, even when brackets are still open.
					if (FirstKeywordIntoStatement.GetBit(terminalEnumerator.Current.Symbol.Index))
						rowsetNotYetEnded = false;

					// Advancing after the token that ended the scan means the enumerator finishes
					// one past the closing ")".
					if (!terminalEnumerator.MoveNext())
						break;
				}
			}

			terminalEnumerator.CommitToRecoveryPoint();
		}
	}
}
