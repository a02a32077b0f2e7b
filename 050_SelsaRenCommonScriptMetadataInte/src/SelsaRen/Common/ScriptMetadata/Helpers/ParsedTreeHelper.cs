/*
 * Extension helpers over parse trees of Token and NonterminalToken nodes, keeping no state between
 * calls. Searches match children or descendants by symbol index, either by recursion or by an
 * iterative walk with explicit stacks that enter and notEnter lists can restrict. Other helpers
 * step between siblings or pick the first and last children past comments, rebuild text with or
 * without comments and leading garbage, and unwrap fixed chains of single-child nodes. GetColumns
 * pairs the restricted walk with a scan of children to build pairs of a column name and a
 * descending flag.
 */
using System;
using System.Text;
using System.Collections.Generic;

using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.ScriptMetadata.Internal;

namespace SelsaRen.Common.ScriptMetadata.Helpers
{
	using SelsaRen.Common.GrammarParser.Garbages;
	using SelsaRen.Common.GrammarParser.Helpers;
	using SelsaRen.Common.ScriptMetadata.Internal.Enums;

	internal static class ParsedTreeHelper
	{
		internal static Token FindToken(this NonterminalToken root, int symbolId) {
			return FindToken(root, symbolId, true);
		}

		/// <summary>
		/// Finds token by symbol id. If not found - returns null
		/// </summary>
		internal static Token FindToken(this NonterminalToken root, int symbolId, bool recursive) {
			// Children are tested left to right before any descent, so the first match in
			// pre-order wins. A matching nonterminal is returned without looking inside it, and
			// the root itself is never compared.
			for (int i = 0; i < root.Tokens.Length; i++) {
				var token = root.Tokens[i];
				if (token.Symbol.Index == symbolId) {
					return token;
				}

				if (token.IsNonterminal) {
					if (recursive) {
						// if we are here, we trying to find tokens in
						// sub tokens
						var findToken = FindToken(token.AsNonterminal, symbolId, true);
						if (null != findToken) {
							return findToken;
						}
					}
				}
			}

			return null;
		}

		internal static List<Token> FindTokens(this NonterminalToken root, int symbolId) {
			var symbols = new List<int>();
			symbols.Add(symbolId);
			return FindTokens(root, symbols);
		}

		/// <summary>
		/// Only direct children are checked, never the root or deeper levels; an empty list means
		/// no child matched.
		/// </summary>
		internal static List<Token> FindTokens(this NonterminalToken root, IList<int> symbolIds) {
			var resultTokens = new List<Token>();
			for (int i = 0; i < root.Tokens.Length; i++) {
				var token = root.Tokens[i];
				if (symbolIds.Contains(token.Symbol.Index)) {
					resultTokens.Add(token);
				}
			}

			return resultTokens;
		}

		internal static List<Token> FindTokens(this NonterminalToken root, int symbolId, bool includeSubItems) {
			return FindTokens(root, new int[] { symbolId }, includeSubItems);
		}

		internal static List<Token> FindTokens(this NonterminalToken root, IList<int> symbolIds, bool includeSubItems) {
			var resultTokens = new List<Token>();
			if (symbolIds.Contains(root.Symbol.Index)) {
				resultTokens.Add(root);
			}
			for (int i = 0; i < root.Tokens.Length; i++) {
				var token = root.Tokens[i];
				if (token.IsNonterminal) {
					// With includeSubItems, recursing on a matching nonterminal adds it through
					// the root check above and then its matching descendants; without it only the
					// child is added. Example with symbol A nested in A: true yields both, false
					// yields only the outer one.
					if (symbolIds.Contains(token.Symbol.Index)) {
						if (includeSubItems) {
							resultTokens.AddRange(FindTokens(token.AsNonterminal, symbolIds, true));
						} else {
							resultTokens.Add(token);
						}
					} else {
						resultTokens.AddRange(FindTokens(token.AsNonterminal, symbolIds, includeSubItems));
					}
				} else {
					if (symbolIds.Contains(token.Symbol.Index)) {
						resultTokens.Add(token);
					}
				}
			}
			
			return resultTokens;
		}
		internal static List<Token> FindTokens(this NonterminalToken root, int symbolId, IList<int> enter, IList<int> notEnter = null) {
			var symbols = new List<int>();
			symbols.Add(symbolId);
			return FindTokens(root, symbols, enter, notEnter);
		}

		internal static List<Token> FindTokens(this NonterminalToken root, IList<int> symbolIds, IList<int> enter,
			IList<int> notEnter = null) {
			var result = new List<Token>();
			FindTokens(root, symbolIds, enter, notEnter, result);
			return result;
		}
		/// <summary>
		/// Iterative depth-first walk over root's children; root itself is not tested.
		/// TokenHelper.PushLevel and PopLevel move cur_token and curIndex by reference and keep the
		/// path in the nonterminals and tokenIndexes stacks.
		/// </summary>
		private	static void FindTokens(NonterminalToken root, ICollection<int> symbolIds, ICollection<int> enter,
			ICollection<int> notEnter, ICollection<Token> result)
		{
			SimpleArray<NonterminalToken> nonterminals = new SimpleArray<NonterminalToken>();
			SimpleArray<int> tokenIndexes = new SimpleArray<int>();

			NonterminalToken cur_token = root;
			int curIndex = 0;
			do {
				while (curIndex < cur_token.Tokens.Length) {
					Token tmpToken = cur_token.Tokens[curIndex];

					// Matches are recorded before the enter checks, so a nonterminal that may not
					// be entered is still returned; only its contents are skipped.
					if (symbolIds.Contains(tmpToken.Symbol.Index)) {
						result.Add(tmpToken);
					}

					if (tmpToken.IsNonterminal) {
						// A null enter list allows every nonterminal; otherwise only listed
						// symbols may be entered, and notEnter excludes symbols even from that
						// set.
						if (null != enter && !enter.Contains(tmpToken.Symbol.Index)) {
							// cannot enter
							break;
						}

						if (null != notEnter && notEnter.Contains(tmpToken.Symbol.Index)) {
							// cannot enter
							break;
						}
					} else {
						break;
					}

					if (TokenHelper.PushLevel(ref cur_token, ref curIndex, nonterminals, tokenIndexes, TreeWalkingType.BottomUpLeftRight)) {
						continue;
					} else {
						break;
					}
				}	// while( curIndex )

				// The walk ends only when this level is exhausted and no saved level remains.
				if (curIndex >= cur_token.Tokens.Length) {
					if (0 == nonterminals.Length) {
						return;
					}
				}

				if (!TokenHelper.PopLevel(ref cur_token, ref curIndex, nonterminals, tokenIndexes, TreeWalkingType.BottomUpLeftRight)) {
					curIndex++;
				}
			} while (true);
		}

		internal static List<TerminalToken> FindAllTerminals(this NonterminalToken root, IList<int> enter = null, IList<int> notEnter = null) {
			var terminals = new List<TerminalToken>();
			FindAllTerminals(root, ref terminals, enter, notEnter);
			return terminals;
		}

		/// <summary>
		/// Terminals are gathered in source order; a nonterminal filtered out by enter or notEnter
		/// contributes none of its terminals.
		/// </summary>
		private static void FindAllTerminals(NonterminalToken root, ref List<TerminalToken> terminals, ICollection<int> enter, ICollection<int> notEnter)
		{
			for (int i = 0; i < root.Tokens.Length; i++) {
				var token = root.Tokens[i];
				if (token.IsTerminal) {
					terminals.Add(token.AsTerminal);
				} else {
					if (null != enter) {
						if (!enter.Contains(token.Symbol.Index)) {
							// cannot enter
							continue;
						}
					}
					if (null != notEnter) {
						if (notEnter.Contains(token.Symbol.Index)) {
							// cannot enter
							continue;
						}
					}

					FindAllTerminals(token.AsNonterminal, ref terminals, enter, notEnter);
				}
			}
		}

		/// <summary>
		/// Null for a null parent or for one whose children are all comments.
		/// </summary>
		internal static Token GetFirstChildSkipComments(this NonterminalToken parentToken) {
			if (null != parentToken) {
				for (int i = 0; i < parentToken.Tokens.Length; ++i) {
					if (!parentToken.Tokens[i].IsComment) {
						return parentToken.Tokens[i];
					}
				}
			}
			return null;
		}

		internal static Token GetLastChildSkipComments(this NonterminalToken parentToken) {
			if (null != parentToken) {
				for (int i = parentToken.Tokens.Length - 1; i >= 0; --i) {
					if (parentToken.Tokens[i] as CommentToken == null) {
						return parentToken.Tokens[i];
					}
				}
			}
			return null;
		}

		internal static string GetTextWithoutComment(this Token token) {
			if (null == token) {
				return String.Empty;
			}

			if (token.IsNonterminal) {
				var sb = new StringBuilder();

				// Walks the terminal chain from the subtree's leftmost to its rightmost terminal
				// inclusive, appending the Text of non-comment terminals only, not
				// TextWithGarbage; the check below keeps the walk from going past the rightmost
				// terminal.
				TerminalToken t = token.AsNonterminal.LeftmostTerminal;
				var lastTerminal = token.AsNonterminal.RightmostTerminal;
				while (t != null) {
					if (!t.IsComment) {
						sb.Append(t.Text);
					}

					if (t == lastTerminal) {
						break;
					}
					t = t.NextTerminal;
				}
				return sb.ToString();
			} else if (token.IsTerminal && (!token.IsComment)) {
				return token.Text;
			}
			return String.Empty;
		}

		/// <summary>
		/// A terminal gives its own symbol name regardless of includeSymbols. A nonterminal gives
		/// the names of its direct terminal children that are listed in includeSymbols, joined with
		/// no separator; null gives null.
		/// </summary>
		internal static string GetTokenSymbolNames(Token token, params int[] includeSymbols) {
			if (null == token) {
				return null;
			}

			if (token.IsTerminal) {
				return token.Symbol.Name;
			} else {
				StringBuilder text = new StringBuilder();
				for (int i = 0; i < token.AsNonterminal.Tokens.Length; i++) {
					var obj = token.AsNonterminal.Tokens[i];
					if (obj.IsTerminal) {
						if (Array.IndexOf(includeSymbols, obj.Symbol.Index) >= 0) {
							text.Append(obj.Symbol.Name);
						}
					}
				}
				return text.ToString();
			}
		}

		internal static Token GetNextToken(this Token token) {
			return GetNextToken(token, 1);
		}

		/// <summary>
		/// Counts only non-comment tokens along Next links and returns the count-th one, or null at
		/// the end of the chain. Example: comment, X, comment, Y with count 2 returns Y. A count of
		/// zero or less never reaches zero and ends in null.
		/// </summary>
		internal static Token GetNextToken(this Token token, int count) {
			Token nextToken = token.Next;
			while (true) {
				if (null == nextToken) {
					return null;
				}

				if (!nextToken.IsComment) {
					count--;
					if (count == 0) {
						return nextToken;
					}
				}

				nextToken = nextToken.Next;
			}
		}

		internal static Token GetPreviousToken(this Token token) {
			return GetPreviousToken(token, 1);
		}

		internal static Token GetPreviousToken(this Token token, int count) {
			Token prevToken = token.Previous;
			while (true) {
				if (null == prevToken) {
					return null;
				}

				if (!prevToken.IsComment) {
					count--;
					if (count == 0) {
						return prevToken;
					}
				}

				prevToken = prevToken.Previous;
			}
		}

		internal static Location GetLocation(Token token) {
			if (token.IsTerminal) {
				return token.AsTerminal.Location;
			} else {
				return token.AsNonterminal.LeftmostTerminal.Location;
			}
		}

		/// <summary>
		/// Gets the text of the token with its garbage, trimmed of spaces, tabs and line breaks.
		/// </summary>
		public static string GetTextForBodyObject(Token token) {
			return token.TextWithGarbage.Trim(new char[] { ' ', '\r', '\n', '\t' });
		}
		/// <summary>
		/// True when the first non-comment child has symbol index 1090.
		/// </summary>
		public static bool GetValueFromOnOff(this NonterminalToken token) {
			return ((Token)GetFirstChildSkipComments(token)).Symbol.Index == 1090;
		}
		/// <summary>
		/// Gets the columns with their descending flag.
		/// </summary>
		/// <param name="root">The root.</param>
		/// <param name="isDescDefault">The descending flag used when no order is given.</param>
		public static List<KeyValuePair<ObjectName, bool>> GetColumns(this NonterminalToken root, bool isDescDefault = false) {			
			var result = new List<KeyValuePair<ObjectName, bool>>();
			// The walk enters only nonterminals with these four symbols and collects tokens with
			// the three symbols below.
			List<int> enterBoundaries = new List<int>();
			enterBoundaries.Add(1877);
			enterBoundaries.Add(1876);
			enterBoundaries.Add(2402);
			enterBoundaries.Add(2400);

			List<int> symbolIds = new List<int>();
			symbolIds.Add(1875);
			symbolIds.Add(2398);
			symbolIds.Add(2399);

			foreach (NonterminalToken ptIdColumns in FindTokens(root, symbolIds, enterBoundaries, null)) {
				// Symbol 1875 is not in the enter list, so the walk never goes inside it, and its
				// 2398 child is read only by the loop below.
				if (1875 == ptIdColumns.Symbol.Index) {
					bool desc = isDescDefault;
					ObjectName columnName = null;
					for (int i = 0; i < ptIdColumns.Tokens.Length; ++i) {
						// Later children override earlier ones: 157 clears the flag, 567 sets it
						// and 2398 gives the name. Example: children 2398 then 567 give that name
						// with true; with neither flag child, isDescDefault stays.
						switch (ptIdColumns.Tokens[i].Symbol.Index) {
							case 157:
								desc = false;
								break;
							case 567:
								desc = true;
								break;
							case 2398:
								columnName = ObjectName.GetObjectName(ptIdColumns.Tokens[i]);
								break;
						}
					}
					if (columnName != null) {
						result.Add(new KeyValuePair<ObjectName, bool>(columnName, desc));
					}
				} else {
					// 2398 and 2399 matches carry no order of their own and take the default flag.
					result.Add(new KeyValuePair<ObjectName, bool>(ObjectName.GetObjectName(ptIdColumns), isDescDefault));
				}
			}
			return result;
		}

		/// <summary>
		/// With previousGo false the whole garbage text is returned. Otherwise state 0 drops items
		/// up to and including the first line break. If that break is a lone '\r', state 1 strips
		/// the first character from a following item whose CharSymbol is '\n'. State 2 appends the
		/// rest. Example: spaces, '\r', then '\n' plus two spaces give two spaces. Garbage with no
		/// line break gives an empty string.
		/// </summary>
		private static string GetTextFromGarbageFromNewLine(GarbageContainer garbage, bool previousGo) {
			if (previousGo) {
				var res = new StringBuilder();
				int state = 0;
				for (int i = 0; i < garbage.Garbages.Length; ++i) {
					switch (state) {
						case 2:
							res.Append(garbage.Garbages[i].Text);
							break;
						case 1:
							if (garbage.Garbages[i].CharSymbol == '\n') {
								res.Append(garbage.Garbages[i].Text.Remove(0, 1));
							} else {
								res.Append(garbage.Garbages[i].Text);
							}
							state = 2;
							break;
						case 0:
							if (garbage.Garbages[i].IsLineBreak) {
								if (garbage.Garbages[i].CharSymbol == '\r' && garbage.Garbages[i].Length == 1) {
									state = 1;
								} else {
									state = 2;
								}
							}
							break;
					}
				}
				return res.ToString();
			}
			return garbage.Text;
		}
		/// <summary>
		/// Gets the text for commented object.
		/// </summary>
		/// <param name="token">The token.</param>
		/// <param name="previousGo">if set to <c>true</c> [previous go].</param>
		public static string GetTextForCommentedObject(NonterminalToken token, bool previousGo) {
			// Only the first child emitted has its leading garbage cut by
			// GetTextFromGarbageFromNewLine; later children keep all their preceding garbage.
			var result = new StringBuilder();
			bool first = true;
			for (int i = 0; i < token.Tokens.Length; ++i) {
				switch (token.Tokens[i].Symbol.Index) {
					case 82:
					case 353:
						if (!first) {
							result.Append(token.Tokens[i].PrecedingGarbageText);
						} else {
							result.Append(GetTextFromGarbageFromNewLine(token.Tokens[i].PrecedingGarbage, previousGo));
							first = false;
						}
						// A 353 child keeps its own text; an 82 child is always written as CREATE.
						if (token.Tokens[i].Symbol.Index == 353) {
							result.Append(token.Tokens[i].Text);
						} else {
							result.Append("CREATE");
						}
						break;
					default:
						if (first) {
							result.Append(GetTextFromGarbageFromNewLine(token.Tokens[i].PrecedingGarbage, previousGo));
							result.Append(token.Tokens[i].Text);
							first = false;
						} else {
							result.Append(token.Tokens[i].TextWithGarbage);
						}
						break;
				}
			}
			return result.ToString();
		}

		/// <summary>
		/// Each symbol must be the index of the current node's only child, and that child then
		/// becomes current. Any mismatch, or a child that is not a NonterminalToken, gives null.
		/// Example with 1746, 2396, 2457: the 2457 node is returned when each node is the sole
		/// child of the one before.
		/// </summary>
		private static Token GetTokenDownBySymbols(NonterminalToken token, IEnumerable<int> symbols) {
			NonterminalToken current = token;
			foreach (var symbol in symbols) {
				if (current == null) {
					return null;
				}
				if (current.Tokens.Length == 1 && current.Tokens[0].Symbol.Index == symbol) {
					current = current.Tokens[0] as NonterminalToken;
				} else {
					return null;
				}
			}
			return current;
		}

		/// <summary>
		/// If the chain resolves and the 1655 lookup inside it succeeds, that token replaces the
		/// condition; otherwise the condition is returned unchanged.
		/// </summary>
		public static NonterminalToken GetSearchConditionWithoutParenthesis(NonterminalToken condition) {
			var newCondition = GetTokenDownBySymbols(condition, new int[] { 1746, 
				2396, 2457 }) as NonterminalToken;
			if (newCondition != null) {
				newCondition = newCondition.FindTokenNonRecursive(new int[] { 1655 }) as NonterminalToken;
				if (newCondition != null) {
					return newCondition;
				}
			}
			return condition;
		}

		/// <summary>
		/// Same scheme, with the chain 1636, 2382, 2207 and target 1650.
		/// </summary>
		public static NonterminalToken GetAllExpressionWithoutParenthesis(NonterminalToken condition) {
			var newCondition = GetTokenDownBySymbols(condition, new int[] { 1636, 
				2382, 2207 }) as NonterminalToken;
			if (newCondition != null) {
				newCondition = newCondition.FindTokenNonRecursive(new int[] { 1650 }) as NonterminalToken;
				if (newCondition != null) {
					return newCondition;
				}
			}
			return condition;
		}

		/// <summary>
		/// Lets foreach walk the child tokens of a nonterminal.
		/// </summary>
		internal static IEnumerator<T> GetEnumerator<T>(this SimpleArray<T> array) {
			// As an extension GetEnumerator, this lets foreach read a SimpleArray in index order.
			for (int i = 0; i < array.Length; i++) {
				yield return array[i];
			}
		}
	}
}
