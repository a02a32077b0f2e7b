/*
 * Wraps the argument or parameter nodes of one call or declaration so a parameter action can look
 * them up by position or by name and rearrange them without losing layout. The constructor builds
 * one ParameterTokenItem per node. If any node carries a name token, it also builds a
 * name-to-position map; from then on the positional lookups return null and only name lookups
 * succeed. ProcessParameterComments moves the comments around and between the nodes into each
 * item's PreviousComments and NextComments lists, then removes those comments from the tree, so
 * callers must read the lists after it runs. ProcessParametersGarbage stores alignment text for
 * each parameter separated from a neighbour by a line break.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.GrammarParser.Token;
using SelsaRen.Common.Formatting.Refactoring.Helpers;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
	/// <summary>
	/// Class what represent list of executed parameters for function or procedure
	/// </summary>
	internal class ExecutedParameters
	{
		/// <summary>
		/// Pairs one parameter node with the comments lifted out of the tree around it and with its
		/// alignment text. The comment lists start empty and are filled by
		/// ProcessParameterComments; GarbageToAlign is set by ProcessParametersGarbage.
		/// </summary>
		internal class ParameterTokenItem
		{
			private readonly Token parameterToken;

			private readonly List<TerminalToken> previousComments;

			private readonly List<TerminalToken> nextComments;

			private ParameterTokenGarbage garbageToAlign;

			internal ParameterTokenItem(Token parameter)
			{
				parameterToken = parameter;
				previousComments = new List<TerminalToken>();
				nextComments = new List<TerminalToken>();
			}

			internal Token ParameterToken
			{
				get { return parameterToken; }
			}

			internal List<TerminalToken> PreviousComments
			{
				get { return previousComments; }
			}

			internal List<TerminalToken> NextComments
			{
				get { return nextComments; }
			}

			internal ParameterTokenGarbage GarbageToAlign
			{
				get { return garbageToAlign; }
				set { garbageToAlign = value; }
			}
		}

		/// <summary>
		/// TextWithNewLine is built once in the constructor by putting Environment.NewLine in front
		/// of the text; for example, four spaces become a line break followed by four spaces.
		/// </summary>
		internal class ParameterTokenGarbage
		{
			private readonly string text;

			private readonly bool isNewLineOptional;
			
			private readonly string textWithNewLine;

			internal ParameterTokenGarbage(string text, bool isNewLineOptional)
			{
				this.text = text;
				textWithNewLine = string.Format(CultureInfo.InvariantCulture, "{0}{1}", 
					Environment.NewLine, text);
				this.isNewLineOptional = isNewLineOptional;
			}

			internal string Text
			{
				get { return text; }
			}

			internal bool IsNewLineOptional
			{
				get { return isNewLineOptional; }
			}

			internal string TextWithNewLine
			{
				get { return textWithNewLine; }
			}

			public override string ToString()
			{
				return text;
			}
		}

		/// <summary>
		/// One physical line cut by SeparateByLines, keeping only the comment and comma terminals
		/// on it, together with a column value.
		/// </summary>
		private class LineItem
		{
			private readonly List<TerminalToken> tokens;
			
			private int indent;

			internal LineItem()
			{
				tokens = new List<TerminalToken>();
			}

			internal List<TerminalToken> Tokens
			{
				get { return tokens; }
			}

			internal int Indent
			{
				get { return indent; }
				set { indent = value; }
			}

			internal void AddToken(TerminalToken token)
			{
				tokens.Add(token);
			}
		}

		/// <summary>
		/// List of executions parameters
		/// </summary>
		private readonly List<ParameterTokenItem> m_parameters;

		/// <summary>
		/// Indicate that input parameters is named
		/// </summary>
		private readonly bool m_isNamedParameters;

		/// <summary>
		/// sorted dictionary that conains name of named exectus parameters as
		/// as key and the position in the list associated with the parameter 
		/// name is the value
		/// </summary>
		private readonly SortedDictionary<string, int> m_parametersByName;

		/// <summary>
		/// Names are looked up through the metadata helper's comparer, so name matching follows its
		/// rules, for example its case handling. Each name maps to its argument's place in
		/// m_parameters, with positional arguments counted too. A name appearing twice throws
		/// from SortedDictionary.Add.
		/// </summary>
		internal ExecutedParameters(IEnumerable<Token> parameters, MetadataHelper helper)
		{
			m_parameters = CreateParameterTokenList(parameters);
			m_parametersByName = new SortedDictionary<string, int>(helper);

			int counter = 0;
			foreach (Token parameter in parameters)
			{
				// Each item must be a NonterminalToken, or the cast throws. A single argument with
				// a Uid_token is enough to switch the whole list into named mode.
				Token pTokenName = ParsedTreeHelper.FindToken((NonterminalToken)parameter, Terminals.Uid_token, false);
				if (pTokenName != null)
				{
					string name = pTokenName.Text;
					m_parametersByName.Add(name, counter);
					m_isNamedParameters = true;
				}
				counter++;
			}

			if (!m_isNamedParameters)
			{
				// Dropping the map in positional mode is why every name lookup below tests
				// m_isNamedParameters before touching m_parametersByName.
				m_parametersByName = null;
			}
		}

		private static List<ParameterTokenItem> CreateParameterTokenList(IEnumerable<Token> parameters)
		{
			var result = new List<ParameterTokenItem>();

			foreach (Token parameter in parameters)
			{
				result.Add(new ParameterTokenItem(parameter));
			}
			return result;
		}

		public bool IsNamedParameters
		{
			get { return m_isNamedParameters; }
		}

		#region Get parameters

		internal int Count
		{
			get { return m_parameters.Count; }
		}

		/// <summary>
		/// Returns null in named mode even for a valid index. GetParameterByIndexOnly ignores the
		/// mode.
		/// </summary>
		internal NonterminalToken GetParameterByIndex(int index)
		{
			if (!m_isNamedParameters && index >= 0 && index < m_parameters.Count)
			{
				return m_parameters[index].ParameterToken as NonterminalToken;
			}

			return null;
		}

		internal ParameterTokenItem GetParameterByIndexOnly(int index)
		{
			if (index >= 0 && index < m_parameters.Count)
			{
				return m_parameters[index];
			}

			return null;
		}

		internal NonterminalToken GetParameterByName(string name)
		{
			int actualIndex;
			return GetParameterByName(name, out actualIndex);
		}

		/// <summary>
		/// actualIndex is the item's position in m_parameters, or -1 when the list is positional or
		/// the name is absent.
		/// </summary>
		internal NonterminalToken GetParameterByName(string name, out int actualIndex)
		{
			int value;
			if (m_isNamedParameters && m_parametersByName.TryGetValue(name, out value))
			{
				actualIndex = value;
				return m_parameters[value].ParameterToken as NonterminalToken;
			}

			actualIndex = -1;
			return null;
		}

		internal int FindIndexParamByName(string name)
		{
			int value;
			if (m_isNamedParameters && m_parametersByName.TryGetValue(name, out value))
			{
				return value;
			}

			return -1;
		}

		/// <summary>
		/// Picks the lookup by the list's mode. For named lists the index is ignored and
		/// actualIndex comes from the map. For positional lists the name is ignored and actualIndex
		/// echoes index even when it is out of range: index 5 on three items gives actualIndex 5
		/// and a null item.
		/// </summary>
		internal ParameterTokenItem GetParameterItemByIndexOrName(int index, string name, out int actualIndex)
		{
			if (m_isNamedParameters)
			{
				return GetParameterItemByName(name, out actualIndex);
			}

			actualIndex = index;
			return GetParameterItemByIndex(index);
		}

		internal ParameterTokenItem GetParameterItemByName(string name, out int actualIndex)
		{
			int value;
			if (m_isNamedParameters && m_parametersByName.TryGetValue(name, out value))
			{
				actualIndex = value;
				return m_parameters[value];
			}

			actualIndex = -1;
			return null;
		}

		internal ParameterTokenItem GetParameterItemByIndex(int index)
		{
			if (!m_isNamedParameters && index >= 0 && index < m_parameters.Count)
			{
				return m_parameters[index];
			}

			return null;
		}
		#endregion

		/// <summary>
		/// Process comments precending and following the parameter
		/// </summary>
		internal void ProcessParameterComments()
		{
			if (m_parameters.Count <= 0)
			{
				return;
			}

			// Comments are gathered for every parameter before any are removed, because the
			// gathering walks the PreviousTerminal and NextTerminal chains, and removing tokens
			// first would change what later walks see.
			for (int scriptParameterIndex = 0; scriptParameterIndex < m_parameters.Count; scriptParameterIndex++)
			{
				CollectPrecendingComments(m_parameters[scriptParameterIndex], scriptParameterIndex);

				CollectPostComments(m_parameters[scriptParameterIndex], scriptParameterIndex);
			}

			ClearAllStartAndEndComments();
		}

		private static void CollectPrecendingComments(ParameterTokenItem parameter, int scriptParameterIndex)
		{
			// Only the first parameter takes the comments in front of itself; the comments in
			// front of any later parameter are assigned while the parameter before it is
			// processed.
			if (scriptParameterIndex != 0)
			{
				return;
			}

			NonterminalToken parameterNonterminal = parameter.ParameterToken.AsNonterminal;
			if (parameterNonterminal == null)
			{
				return;
			}

			TerminalToken prev = parameterNonterminal.LeftmostTerminalNonComment.PreviousTerminal;
			while (prev.IsComment)
			{
				parameter.PreviousComments.Add(prev);
				prev = prev.PreviousTerminal;
			}
		}

		/// <summary>
		/// Move comments that follows after parameter and before parameter
		/// </summary>
		/// <param name="parameter">current parameter</param>
		/// <param name="scriptParameterIndex">parameter number</param>
		private void CollectPostComments(ParameterTokenItem parameter, int scriptParameterIndex)
		{
			var parameterNonterminal = parameter.ParameterToken.AsNonterminal;
			if (parameterNonterminal == null)
			{
				return;
			}

			// For the last parameter, every comment directly after it goes to NextComments with no
			// line split, since no following parameter can claim them.
			if (scriptParameterIndex == m_parameters.Count - 1)
			{
				TerminalToken next = parameterNonterminal.RightmostTerminalNonComment.NextTerminal;
				while ((next != null) && (next.IsComment))
				{
					parameter.NextComments.Add(next);
					next = next.NextTerminal;
				}

				return;
			}

			ParameterTokenItem nextParameter = GetParameterByIndexOnly(scriptParameterIndex + 1);
			var nextParameterNonterminal = nextParameter.ParameterToken.AsNonterminal;

			TerminalToken prevTerminal = parameterNonterminal.RightmostTerminalNonComment;
			TerminalToken nextTerminal = nextParameterNonterminal.LeftmostTerminalNonComment;

			// Takes the terminals from this parameter's last non-comment terminal up to the next
			// parameter's first non-comment terminal and cuts them into lines.
			List<LineItem> linesFullInfo = SeparateByLines(prevTerminal, nextTerminal);
			// When everything is on one line, the comments after this parameter go to it, stopping
			// at the node's own last terminal if that is a comment. A comma token is then
			// appended, and the comments at the start of the next parameter go to that parameter.
			if (linesFullInfo.Count <= 1)
			{
				TerminalToken rightMostTerminalComment = parameterNonterminal.RightmostTerminal;
				// moving right comments 
				TerminalToken next = prevTerminal.NextTerminal;
				while (next != null && next.IsComment)
				{
					parameter.NextComments.Add(next);
					if (next == rightMostTerminalComment)
					{
						break;
					}
					next = next.NextTerminal;
				}
				//FIXUP: Add comma
				parameter.NextComments.Add(Signature.GetCommaToken(null).AsTerminal);

				//adding left comments
				next = nextParameterNonterminal.LeftmostTerminal;
				while (next != null && next.IsComment)
				{
					nextParameter.PreviousComments.Add(next);
					if(next == nextTerminal)
					{
						break;
					}
					next = next.NextTerminal;

				}
				return;
			}

			// mainIndent is the column where this parameter's text starts, measured by the helper
			// with Comma passed in.
			int mainIndent = SqlFormatterHelper.GetIndentOfString(
				parameterNonterminal.LeftmostTerminalNonComment, true,
				Terminals.Comma);
			for (int i = 0; i < linesFullInfo.Count; i++)
			{
				if (i == 0)
				{
					parameter.NextComments.AddRange(linesFullInfo[i].Tokens);
					continue;
				}

				// The first line always stays with this parameter. A middle line stays too when
				// its indent equals mainIndent, or when mainIndent is not positive; the last line,
				// and any middle line that fails the test, goes to the next parameter. Example
				// with mainIndent 4: lines ", -- a", "    -- b", "-- c" give a and b to this
				// parameter and c to the next.
				if ((linesFullInfo[i].Indent == mainIndent || mainIndent <= 0) && i != linesFullInfo.Count - 1)
				{
					parameter.NextComments.AddRange(linesFullInfo[i].Tokens);	
				}
				else
				{
					nextParameter.PreviousComments.AddRange(linesFullInfo[i].Tokens);
				}
			}
		}

		/// <summary>
		/// Splits both where a terminal starts on a new line and right after a single-line comment,
		/// since such a comment ends its line; either way, the first line starts at firstTerminal.
		/// The two rules can leave an empty line: after "-- a", a comma on the next line opens a
		/// second new line, so the lines count as more than one.
		/// </summary>
		private static List<LineItem> SeparateByLines(TerminalToken firstTerminal, TerminalToken lastTerminal)
		{
			var result = new List<LineItem>();
			TerminalToken current = firstTerminal;
			var linesFullInfo = new LineItem();
			result.Add(linesFullInfo);

			while (current != null && current != lastTerminal)
			{
				if (SqlFormatterHelper.IsTerminalOnNewLine(current))
				{
					linesFullInfo = new LineItem();
					result.Add(linesFullInfo);
				}

				// Indent is rewritten on each terminal until the line keeps its first token, so it
				// ends as the column of the line's first comment or comma.
				if (linesFullInfo.Tokens.Count == 0)
				{
					linesFullInfo.Indent = SqlFormatterHelper.GetLengthFromBeginString(current);
				}

				if (current.IsComment || current.Symbol.Index == Terminals.Comma)
				{
					linesFullInfo.AddToken(current);
				}

				if (current.IsComment && current.AsComment.IsSingleline)
				{
					linesFullInfo = new LineItem();
					result.Add(linesFullInfo);
				}

				current = current.NextTerminal;
			}
			return result;
		}

		/// <summary>
		/// Only the collected entries that are comments are removed from the tree; collected commas
		/// and the created comma fail the IsComment test and are skipped.
		/// </summary>
		private void ClearAllStartAndEndComments()
		{
			foreach (ParameterTokenItem param in m_parameters)
			{
				foreach (TerminalToken prevToken in param.PreviousComments)
				{
					if (prevToken.IsComment)
					{
						ParsedTreeHelper.RemoveToken(prevToken, false);
					}
				}

				foreach (TerminalToken nextToken in param.NextComments)
				{
					if (nextToken.IsComment)
					{
						ParsedTreeHelper.RemoveToken(nextToken, false);
					}
				}
			}
		}

		/// <summary>
		/// Each parameter is compared with the one before it, or, for the first parameter, with the
		/// one after it. If no line break lies between their name tokens, the parameter gets no
		/// alignment text. A lone parameter has no neighbour, so it always gets alignment text,
		/// with isNewLineOptional false.
		/// </summary>
		internal void ProcessParametersGarbage()
		{
			for (int i = 0; i < m_parameters.Count; i++)
			{
				ParameterTokenItem paramItem = m_parameters[i];
				bool isLeft = true;

				ParameterTokenItem compareParamItem = null;
				if (i - 1 >= 0)
				{
					compareParamItem = m_parameters[i-1];
				}
				else if (i + 1 < m_parameters.Count)
				{
					compareParamItem = m_parameters[i+1];
					isLeft = false;
				}

				// Alignment is measured from the parameter's Uid_token.
				TerminalToken currentParamToken =
					paramItem.ParameterToken.AsNonterminal.FindTokenNonRecursive(Terminals.Uid_token) as TerminalToken;

				bool isNewLineOptional = false;

				if (compareParamItem != null)
				{
					TerminalToken otherParamToken =
						compareParamItem.ParameterToken.AsNonterminal.FindTokenNonRecursive(Terminals.Uid_token) as
							TerminalToken;

					if (!(isLeft ? FindEnterBetweenTerminals(otherParamToken, currentParamToken) : FindEnterBetweenTerminals(currentParamToken, otherParamToken)))
					{
						continue;
					}

					// In both branches the parameter checked is the one after this one: the new
					// line counts as optional when that parameter has a single-line comment before
					// its name.
					isNewLineOptional = isLeft ? (i+1 < m_parameters.Count
						&& HasPreviousSingleLineComment(m_parameters[i+1].ParameterToken.AsNonterminal)) 
						: HasPreviousSingleLineComment(compareParamItem.ParameterToken.AsNonterminal);
				}

				string garbageString = GetStringIndentFromLineStart(currentParamToken);
				paramItem.GarbageToAlign = new ParameterTokenGarbage(garbageString, isNewLineOptional);
			}
		}

		/// <summary>
		/// Scans from the node's first terminal up to its name token and reports whether a
		/// single-line comment appears before the name.
		/// </summary>
		private static bool HasPreviousSingleLineComment(NonterminalToken parameterToken)
		{
			TerminalToken current = parameterToken.LeftmostTerminal;
			while (current != null && current.Symbol.Index != Terminals.Uid_token)
			{
				if (current.IsComment && current.AsComment.IsSingleline)
				{
					return true;
				}
				current = current.NextTerminal;
			}
			return false;
		}

		/// <summary>
		/// True when any terminal after left, up to and including right, starts on a new line, or
		/// when a terminal between them is a comment that holds a line break. right is checked only
		/// for its position, and the result is false if right is never reached.
		/// </summary>
		private static bool FindEnterBetweenTerminals(TerminalToken left, TerminalToken right)
		{
			TerminalToken current = left.NextTerminal;
			while (current != null && current != right)
			{
				if (SqlFormatterHelper.IsTokenOnNewLine(current, false) || IsCommentWithNewLine(current))
				{
					return true;
				}

				current = current.NextTerminal;
			}

			return current != null && SqlFormatterHelper.IsTokenOnNewLine(current, false);
		}

		/// <summary>
		/// Single-line comments always count; block comments count only when their text contains CR
		/// or LF.
		/// </summary>
		private static bool IsCommentWithNewLine(Token token)
		{
			return
				token.IsComment && (token.AsComment.IsSingleline || token.Text.LastIndexOfAny(SqlFormatterHelper.ArrayOfCrLf) >= 0);
		}

		/// <summary>
		/// Rebuilds the text from the start of the token's line up to the token, keeping whitespace
		/// and turning every other character into a space, so later text can be lined up under the
		/// token. It walks back one terminal at a time, prepending each terminal's preceding
		/// garbage, and stops at the first garbage or comment that holds a line break.
		/// </summary>
		private static string GetStringIndentFromLineStart(TerminalToken token)
		{
			// If the token's own garbage is "\n    ", the result is the four spaces after the
			// break.
			if(token.PrecedingGarbage.IsContainLineBreak())
			{
				return GetGarbageBeforeNewLine(token.PrecedingGarbageText);
			}

			var result = new StringBuilder(token.PrecedingGarbageText);

			TerminalToken prevToken = token;
			while ((prevToken = prevToken.PreviousTerminal) != null)
			{
				if (IsCommentWithNewLine(prevToken))
				{
					string tmp = GetGarbageBeforeNewLine(prevToken.Text).Replace("*/"," ");
					result.Insert(0, GetWhiteSpacesString(tmp));
					return result.ToString();
				}

				if (prevToken.IsComment)
				{
					result.Insert(0, GetWhiteSpacesString(prevToken.Text));
				}
				else
				{
					// A non-comment terminal adds one space per character of its text, except that
					// Execute_START is counted as five columns whatever its text is.
					int textLength = prevToken.Symbol.Index == Terminals.Execute_START ? 5 : prevToken.Text.Length;
					result.Insert(0, " ", textLength);
				}

				if (prevToken.PrecedingGarbage.IsContainLineBreak())
				{
					result.Insert(0, GetGarbageBeforeNewLine(prevToken.PrecedingGarbageText));
					return result.ToString();
				}

				result.Insert(0, prevToken.PrecedingGarbageText);
			}

			return result.ToString();
		}

		/// <summary>
		/// Tabs and other whitespace are kept as they are, so a tab-indented line keeps its
		/// tab-based width.
		/// </summary>
		private static string GetWhiteSpacesString(IEnumerable<char> text)
		{
			var result = new StringBuilder();
			foreach (char c in text)
			{
				result.Append(char.IsWhiteSpace(c) ? c : ' ');
			}

			return result.ToString();
		}

		/// <summary>
		/// Returns the text after the last CR or LF, or an empty string when there is no break or
		/// the break is the final character: "x\r\n  " gives two spaces.
		/// </summary>
		private static string GetGarbageBeforeNewLine(string garbage)
		{
			int index = garbage.LastIndexOfAny(SqlFormatterHelper.ArrayOfCrLf);
			if (index >= 0 && index + 1 < garbage.Length)
			{
				return garbage.Substring(index + 1);
			}
 
			return string.Empty;
		}
	}
}
