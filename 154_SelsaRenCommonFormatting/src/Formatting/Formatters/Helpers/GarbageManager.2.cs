/*
 * Applies whitespace ("garbage") edits around parse-tree tokens while formatting. Each edit runs
 * only when ChangeGarbageDescription.AllowedChangeGarbage permits that specific action for the
 * target terminal, and a null description makes it a no-op. Token overloads first resolve a
 * terminal through GetTerminal and then delegate to the terminal overloads: the leftmost terminal
 * for preceding-side edits and line shifts, the rightmost for following-side edits. Comment
 * terminals are left untouched by both clear methods.
 */
namespace SelsaRen.Common.Formatting.Formatting.Formatters.Helpers
{
	using SelsaRen.Common.GrammarParser.Tokens;

	internal static class GarbageManager
	{
		#region internal members 

		/// <summary>
		/// A null terminal or description, or a refused ClearPrecedingGarbage action, leaves the
		/// token unchanged.
		/// </summary>
		internal static void ClearPrecedingGarbage(TerminalToken terminal, ChangeGarbageDescription description)
		{
			if (description != null && terminal != null && description.AllowedChangeGarbage(terminal, ChangeGarbageAction.ClearPrecedingGarbage))
			{
				terminal.PrecedingGarbage.Clear();
			}
		}

		internal static void SetPrecedingGarbage(TerminalToken terminal, string garbage, ChangeGarbageDescription description)
		{
			if (description != null && terminal != null && description.AllowedChangeGarbage(terminal, ChangeGarbageAction.SetPrecedingGarbage))
			{
				terminal.PrecedingGarbage.Initialize(garbage);
			}
		}

		#endregion


		#region private members 

		/// <summary>
		/// Private, so it is reached only through the Token overload, which passes the rightmost
		/// terminal.
		/// </summary>
		private static void SetFollowingGarbage(TerminalToken terminal, string garbage, ChangeGarbageDescription description)
		{
			if (description != null && terminal != null && description.AllowedChangeGarbage(terminal, ChangeGarbageAction.SetFollowingGarbage))
			{
				terminal.FollowingGarbage.Initialize(garbage);
			}
		}

		#endregion


		#region internal members 

		/// <summary>
		/// The line break itself is produced by SqlFormatterHelper.ShiftTokenOnNewLine once the
		/// action is allowed.
		/// </summary>
		internal static void ShiftTerminalToNewLine(TerminalToken terminal, ChangeGarbageDescription description)
		{
			if (description != null && terminal != null && description.AllowedChangeGarbage(terminal, ChangeGarbageAction.ShiftTerminalToNewLine))
			{
				SqlFormatterHelper.ShiftTokenOnNewLine(terminal);
			}
		}

		/// <summary>
		/// IsComment is read before any null test, so terminal must be non-null here, unlike in the
		/// overloads above.
		/// </summary>
		internal static void ClearTerminalGarbage(TerminalToken terminal, ChangeGarbageDescription description)
		{
			if (terminal.IsComment)
			{
				return; // we have to beware of comments - Feature #67 (Comments formatting) + Bug #3521 (removes comments)
			}
			if (description != null && description.AllowedChangeGarbage(terminal, ChangeGarbageAction.ClearTerminalGarbage))
			{
				terminal.GarbageClear();
			}
		}

		internal static void ClearTerminalGarbageExceptLineBreak(TerminalToken terminal, ChangeGarbageDescription description)
		{
			if (terminal.IsComment)
			{
				return;
			}
			if (description != null && description.AllowedChangeGarbage(terminal, ChangeGarbageAction.ClearTerminalGarbageExceptLineBreak))
			{
				// Captured once before either Initialize call, so each replacement below starts
				// from this original text.
				string precedingGabrage = terminal.PrecedingGarbageText;

				if (precedingGabrage.Contains("\u00A0"))
				{
					terminal.PrecedingGarbage.Initialize(precedingGabrage.Replace('\u00A0', ' '));
				}
				if (precedingGabrage.Contains("슠"))
				{
					terminal.PrecedingGarbage.Initialize(precedingGabrage.Replace('슠', ' '));
				}

				terminal.GarbageClearExceptLineBreak();
			}
		}

		/// <summary>
		/// The leftmost terminal may be a comment, in which case
		/// ClearTerminalGarbageExceptLineBreak returns without change.
		/// </summary>
		internal static void ClearExceptLineBreak(Token token, ChangeGarbageDescription description)
		{
			TerminalToken leftmost = GetTerminal(token, GetTerminalType.Leftmost);
			if (leftmost != null)
			{
				ClearTerminalGarbageExceptLineBreak(leftmost, description);
			}
		}

		internal static void ShiftTokenOnNewLine(Token token, ChangeGarbageDescription description)
		{
			TerminalToken leftmost = GetTerminal(token, GetTerminalType.Leftmost);
			if (leftmost != null)
			{
				ShiftTerminalToNewLine(leftmost, description);
			}
		}

		/// <summary>
		/// LeftmostNonComment keeps a leading comment in place and moves the first real terminal;
		/// for a comment terminal, the next non-comment terminal after it is moved.
		/// </summary>
		internal static void ShiftNonCommentTokenOnNewLine(Token token, ChangeGarbageDescription description)
		{
			TerminalToken leftmost = GetTerminal(token, GetTerminalType.LeftmostNonComment);
			if (leftmost != null)
			{
				ShiftTerminalToNewLine(leftmost, description);
			}
		}

		internal static void SetPrecedingGarbage(Token token, string garbage, ChangeGarbageDescription description)
		{
			TerminalToken leftmost = GetTerminal(token, GetTerminalType.Leftmost);
			if (leftmost != null)
			{
				SetPrecedingGarbage(leftmost, garbage, description);
			}
		}

		internal static void ClearPrecedingGarbage(Token token, ChangeGarbageDescription description)
		{
			TerminalToken leftmost = GetTerminal(token, GetTerminalType.Leftmost);
			if (leftmost != null)
			{
				ClearPrecedingGarbage(leftmost, description);
			}
		}

		internal static void SetFollowingGarbage(Token token, string garbage, ChangeGarbageDescription description)
		{
			TerminalToken rightmost = GetTerminal(token, GetTerminalType.Rightmost);
			if (rightmost != null)
			{
				SetFollowingGarbage(rightmost, garbage, description);
			}
		}

		#endregion

		#region private members 

		/// <summary>
		/// Maps a token to one edge terminal: a non-terminal uses its precomputed leftmost or
		/// rightmost properties, while a terminal normally stands for itself.
		/// </summary>
		private static TerminalToken GetTerminal(Token token, GetTerminalType terminalType)
		{
			TerminalToken terminalToken = token as TerminalToken;
			if (terminalToken != null)
			{
				// For a comment, the NonComment modes step to the neighbouring non-comment
				// terminal, but Leftmost and Rightmost return the comment itself.
				if (terminalToken.IsComment)
				{
					switch (terminalType)
					{
						case GetTerminalType.LeftmostNonComment:
							return terminalToken.NextTerminalNonComment;
						case GetTerminalType.RightmostNonComment:
							return terminalToken.PreviousTerminalNonComment;
						default:
							return terminalToken;
					}
				}
				else
				{
					return terminalToken;
				}
			}
			NonterminalToken nonterminalToken = token as NonterminalToken;
			if (nonterminalToken != null)
			{
				switch (terminalType)
				{
					case GetTerminalType.Leftmost:
						return nonterminalToken.LeftmostTerminal;
					case GetTerminalType.Rightmost:
						return nonterminalToken.RightmostTerminal;
					case GetTerminalType.LeftmostNonComment:
						return nonterminalToken.LeftmostTerminalNonComment;
					case GetTerminalType.RightmostNonComment:
						return nonterminalToken.RightmostTerminalNonComment;
					default:
						return null;
				}
			}
			// Any other Token subtype yields null, which every caller treats as nothing to do.
			return null;
		}

		#endregion

		/// <summary>
		/// Selects which edge of a token GetTerminal resolves and whether comment terminals are
		/// skipped.
		/// </summary>
		private enum GetTerminalType
		{
			Leftmost = 0,
			Rightmost,
			LeftmostNonComment,
			RightmostNonComment
		}
	}
}
