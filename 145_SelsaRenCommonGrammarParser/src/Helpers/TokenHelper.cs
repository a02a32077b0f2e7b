using SelsaRen.Common.GrammarParser.Tokens;

using System;
using System.Collections.Generic;

namespace SelsaRen.Common.GrammarParser.Helpers
{
	/// <summary>
	/// Tree walks kept iterative with explicit stacks of parent tokens and child indexes, so a deep
	/// parse tree cannot overflow the call stack.
	/// </summary>
	public static class TokenHelper
	{
		#region Public Methods

		/// <summary> 
		/// Set parent to nonterminal token and bind it to left and right terminal token.
		/// </summary>
		/// <param name="rootToken">Nonterminal token.</param>
		/// <param name="leftTerminalToken">Previous terminal token.</param>
		/// <param name="rightTerminalToken">Next terminal token.</param>
		public static void Bind(NonterminalToken rootToken, TerminalToken leftTerminalToken, TerminalToken rightTerminalToken)
		{
			// tokenStack and childIndexStack always grow and shrink together: entry n holds a
			// parent and the index of the child entered from it.
			var tokenStack = new SimpleArray<NonterminalToken>();
			var childIndexStack = new SimpleArray<int>();

			var nonterminalToken = rootToken;
			var childIndex = 0;

			// Holds the last terminal seen so far; linking starts from the terminal to the left of
			// the subtree so it joins the chain around it.
			var relationshipTerminalToken = leftTerminalToken;

			while (true)
			{
				if (childIndex < nonterminalToken.Tokens.Length)
				{
					var childToken = nonterminalToken.Tokens[childIndex];

					// Every child gets its parent and position, including those inside nested
					// nonterminals, as the walk goes down.
					childToken.Parent = nonterminalToken;
					childToken.ChildIndex = childIndex;

					if (childToken.IsTerminal)
					{
						if (relationshipTerminalToken != null)
						{
							childToken.AsTerminal.SetPreviousTerminal(relationshipTerminalToken);
							relationshipTerminalToken.SetNextTerminal(childToken.AsTerminal);
						}

						relationshipTerminalToken = childToken.AsTerminal;

						// Calculates most left terminal token for nonterminal token.
						if (nonterminalToken.InternalLeftmostTerminal == null)
						{
							nonterminalToken.InternalLeftmostTerminal = childToken.AsTerminal;
						}

						// Calculates most right terminal token for nonterminal token.
						nonterminalToken.InternalRightmostTerminal = childToken.AsTerminal;
					}
				}

				// The first push that succeeds enters a nonempty nonterminal child; an empty one
				// gets no leftmost or rightmost terminal.
				if (!PushLevel(ref nonterminalToken, ref childIndex, tokenStack, childIndexStack, TreeWalkingType.LeftToRight))
				{
					// token processed.
					if (childIndex >= nonterminalToken.Tokens.Length && tokenStack.Length == 0)
					{
						if (relationshipTerminalToken != null)
						{
							// Closes the chain: the last terminal in the subtree links to the
							// terminal on its right, which may be null.
							relationshipTerminalToken.SetNextTerminal(rightTerminalToken);
							if (rightTerminalToken != null)
							{
								rightTerminalToken.SetPreviousTerminal(relationshipTerminalToken);
							}
						}

						// exit
						return;
					}
					else if (PopLevel(ref nonterminalToken, ref childIndex, tokenStack, childIndexStack, TreeWalkingType.LeftToRight))
					{
						// After a pop childIndex has already moved past the child just left, so
						// the finished child is at childIndex minus one.
						var childToken = nonterminalToken.Tokens[childIndex - 1];

						// Passes most left and most right terminal tokens to parent.
						if (nonterminalToken.InternalLeftmostTerminal == null && childToken.AsNonterminal.InternalLeftmostTerminal != null)
						{
							nonterminalToken.InternalLeftmostTerminal = childToken.AsNonterminal.LeftmostTerminal;
						}

						if (childToken.AsNonterminal.InternalRightmostTerminal != null)
						{
							nonterminalToken.InternalRightmostTerminal = childToken.AsNonterminal.RightmostTerminal;
						}
					}
					else
					{
						// go to next toke in tree level
						childIndex++;
					}
				}
			}
		}

		/// <summary>
		/// Clears cached leftmost and rightmost terminals on the token and all its ancestors; call
		/// it after changing the subtree so the cache is worked out again.
		/// </summary>
		public static void ClearMostBinding(NonterminalToken rootToken)
		{
			var internalToken = rootToken;
			while (internalToken != null)
			{
				internalToken.InternalLeftmostTerminal = null;
				internalToken.InternalRightmostTerminal = null;
				internalToken = internalToken.Parent;
			}
		}

		/// <summary>
		/// Depth-first search for tokens whose symbol index is in symbolIds. enterIds and
		/// notEnterIds limit which nonterminals are entered. The order must be left to right.
		/// </summary>
		public static List<Token> FindTokens(NonterminalToken root, int[] symbolIds, bool isRecursive, int[] enterIds,
			int[] notEnterIds, bool isSortedIds, bool isReturnFirstFoundToken)
		{
			var tokenStack = new SimpleArray<NonterminalToken>();
			var childIndexStack = new SimpleArray<int>();

			var rootToken = root;
			var childIndex = 0;

			// Unless isSortedIds is set, the caller's arrays are sorted in place, because
			// BinarySearch needs sorted input.
			if (isSortedIds == false && symbolIds.Length > 1)
			{
				Array.Sort(symbolIds);
			}

			if (enterIds != null && isSortedIds == false && enterIds.Length > 1)
			{
				Array.Sort(enterIds);
			}

			if (notEnterIds != null && isSortedIds == false && notEnterIds.Length > 1)
			{
				Array.Sort(notEnterIds);
			}

			var resultsList = new List<Token>();
			while (true)
			{
				if (childIndex < rootToken.Tokens.Length)
				{
					var childToken = rootToken.Tokens[childIndex];

					// root token
					if (Array.BinarySearch(symbolIds, childToken.Symbol.Index) >= 0)
					{
						resultsList.Add(childToken);
						if (isReturnFirstFoundToken)
						{
							return resultsList;
						}
					}

					// we continue search in tree with terminal
					if (isRecursive && childToken.IsNonterminal)
					{
						if (enterIds == null || Array.BinarySearch(enterIds, childToken.Symbol.Index) >= 0)
						{
							if (notEnterIds == null || Array.BinarySearch(notEnterIds, childToken.Symbol.Index) < 0)
							{
								// A match is recorded before its children are entered, so parents
								// come before their descendants in the result.
								if (PushLevel(ref rootToken, ref childIndex, tokenStack, childIndexStack, TreeWalkingType.LeftToRight))
								{
									continue;
								}
							}
						}
					}

				}

				// when we process root token and tokenHeap is empty - we return found tokens, it will be end of recursion
				if (childIndex >= rootToken.Tokens.Length && tokenStack.Length == 0)
				{
					return resultsList;
				}

				// pop from token heap.
				if (isRecursive)
				{
					if (PopLevel(ref rootToken, ref childIndex, tokenStack, childIndexStack,
						TreeWalkingType.LeftToRight))
					{
						continue;
					}
				}

				// go to next token
				childIndex++;
			}
		}

		/// <summary>
		/// Goes back up only when childIndex has left the bounds of the current node; it then
		/// returns to the parent and steps past the child just finished. Throws if the stack is
		/// empty.
		/// </summary>
		public static bool PopLevel(ref NonterminalToken nonterminalToken, ref int childIndex, SimpleArray<NonterminalToken> tokenStack, SimpleArray<int> childIndexStack, TreeWalkingType walkingType)
		{
			if (nonterminalToken == null)
			{
				throw new ArgumentNullException("nonterminalToken");
			}

			if (tokenStack == null)
			{
				throw new ArgumentNullException("tokenStack");
			}

			if (childIndexStack == null)
			{
				throw new ArgumentNullException("childIndexStack");
			}

			// pop from stack
			if (childIndex < 0 || childIndex >= nonterminalToken.Tokens.Length)
			{
				nonterminalToken = tokenStack.RemoveAt(tokenStack.Length - 1);
				childIndex = childIndexStack.RemoveAt(childIndexStack.Length - 1);
				childIndex = (walkingType == TreeWalkingType.LeftToRight) ? childIndex + 1 : childIndex - 1;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Goes down only into a nonterminal with children; childIndex then starts at the first or
		/// last child, depending on the walking direction.
		/// </summary>
		public static bool PushLevel(ref NonterminalToken nonterminalToken, ref int childIndex, SimpleArray<NonterminalToken> tokenStack, SimpleArray<int> childIndexStack, TreeWalkingType walkingType)
		{
			if (nonterminalToken == null)
			{
				throw new ArgumentNullException("nonterminalToken");
			}

			if (tokenStack == null)
			{
				throw new ArgumentNullException("tokenStack");
			}

			if (childIndexStack == null)
			{
				throw new ArgumentNullException("childIndexStack");
			}

			// push child token to stack
			if (childIndex >= 0 && childIndex < nonterminalToken.Tokens.Length &&
				nonterminalToken.Tokens[childIndex].IsNonterminal)
			{
				var childToken = (NonterminalToken)nonterminalToken.Tokens[childIndex];

				// Entering an empty node would leave childIndex out of bounds at once; the caller
				// steps past it instead.
				if (childToken.Tokens.Length == 0)
				{
					// if token is empty we will not push it on stack.
					return false;
				}

				tokenStack.Add(nonterminalToken);
				childIndexStack.Add(childIndex);
				nonterminalToken = childToken;
				childIndex = (walkingType == TreeWalkingType.LeftToRight) ? 0 : nonterminalToken.Tokens.Length - 1;
				return true;
			}

			return false;
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Returns the token itself, its cached leftmost terminal, or, for a nonterminal with no
		/// terminals, the nearest terminal before it in the tree.
		/// </summary>
		internal static TerminalToken CalculateLeftmostTerminal(Token token)
		{
			var terminalToken = token as TerminalToken;
			if (terminalToken != null)
			{
				// return terminal token.
				return terminalToken;
			}
			var nonterminalToken = token as NonterminalToken;
			if (nonterminalToken != null)
			{
				if (nonterminalToken.LeftmostTerminal != null)
				{
					// return inner value if found;
					return nonterminalToken.LeftmostTerminal;
				}
				var parentToken = token;

				// recursively looking up the tree up for the left terminal token.
				while (true)
				{
					// Goes to the previous sibling or else the parent, so the search runs
					// backwards through the tree until a terminal turns up or the root is passed.
					var leftToken = parentToken.Previous ?? parentToken.Parent;

					// no more token (top of root).
					if (leftToken == null)
					{
						return null;
					}

					var terminal = leftToken as TerminalToken;
					if (terminal != null)
					{
						// return left terminal token
						return terminal;
					}

					var nonterminalPrevious = leftToken as NonterminalToken;
					if (nonterminalPrevious != null)
					{
						if (nonterminalPrevious.RightmostTerminal != null)
						{
							// return most right terminal of left token.
							return nonterminalPrevious.RightmostTerminal;
						}
					}

					parentToken = leftToken;
				}
			}

			return null;
		}

		/// <summary>
		/// Terminal after the token; a nonterminal with no terminals searches forwards through
		/// later siblings and then ancestors.
		/// </summary>
		internal static TerminalToken CalculateNextTerminal(Token token)
		{
			var terminalToken = token as TerminalToken;
			if (terminalToken != null)
			{
				return terminalToken.NextTerminal;
			}

			var nonterminalToken = token as NonterminalToken;
			if (nonterminalToken != null)
			{
				if (nonterminalToken.RightmostTerminal != null)
				{
					return nonterminalToken.RightmostTerminal.NextTerminal;
				}
				else
				{
					var parentToken = token;

					while (true)
					{
						var rightToken = parentToken.Next ?? parentToken.Parent;

						if (rightToken == null)
						{
							return null;
						}
						else if (rightToken != parentToken.Parent)
						{
							var terminal = rightToken as TerminalToken;
							if (terminal != null)
							{
								return terminal;
							}
							else
							{
								var nonterminalNext = rightToken as NonterminalToken;
								if (nonterminalNext != null && nonterminalNext.LeftmostTerminal != null)
								{
									return nonterminalNext.LeftmostTerminal;
								}
							}
						}

						parentToken = rightToken;
					}
				}
			}

			return null;
		}

		// return left terminal of token.
		internal static TerminalToken CalculatePreviousTerminal(Token token)
		{
			var terminalToken = token as TerminalToken;
			if (terminalToken != null)
			{
				// return previous terminal token. 
				return terminalToken.PreviousTerminal;
			}

			var nonterminalToken = token as NonterminalToken;
			if (nonterminalToken != null)
			{
				if (nonterminalToken.LeftmostTerminal != null)
				{
					// return most left terminal of token.
					return nonterminalToken.LeftmostTerminal.PreviousTerminal;
				}
				else
				{
					// ... if nonterminal token not containing any terminal token - we are recirsively
					// looking up the tree up for the left terminal token.
					var parentToken = token;

					while (true)
					{
						var leftToken = parentToken.Previous ?? parentToken.Parent;

						if (leftToken == null)
						{
							return null;
						}
						else if (leftToken != parentToken.Parent)
						{
							var terminal = leftToken as TerminalToken;
							if (terminal != null)
							{
								return terminal;
							}
							else
							{
								var nonterminalPrevious = leftToken as NonterminalToken;
								if (nonterminalPrevious != null && nonterminalPrevious.RightmostTerminal != null)
								{
									return nonterminalPrevious.RightmostTerminal;
								}
							}
						}

						parentToken = leftToken;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// A nonterminal with no terminals gives the first terminal after it, not before it.
		/// </summary>
		internal static TerminalToken CalculateRightmostTerminal(Token token)
		{
			var terminalToken = token as TerminalToken;
			if (terminalToken != null)
			{
				// return terminal token.
				return terminalToken;
			}

			var nonterminalToken = token as NonterminalToken;
			if (nonterminalToken != null)
			{
				if (nonterminalToken.RightmostTerminal != null)
				{
					// return most rights terminal token.
					return nonterminalToken.RightmostTerminal;
				}
				else
				{
					var internalToken = token;

					// we are recursively looking up the tree up for the right terminal token.
					while (true)
					{
						var nextInternalToken = internalToken.Next ?? internalToken.Parent;

						// return null if not found.
						if (nextInternalToken == null)
						{
							return null;
						}
						else
						{
							var terminal = nextInternalToken as TerminalToken;
							if (terminal != null)
							{
								return terminal;
							}
							else
							{
								var nonterminalInternal = nextInternalToken as NonterminalToken;
								if (nonterminalInternal != null && nonterminalInternal.LeftmostTerminal != null)
								{
									return nonterminalInternal.LeftmostTerminal;
								}
							}

							internalToken = nextInternalToken;
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Flattens a list-shaped subtree: children whose symbol matches the root's symbol are
		/// entered rather than returned, so nested list nodes give their items in order.
		/// </summary>
		internal static List<Token> FindListTokens(NonterminalToken root)
		{
			var tokenStack = new SimpleArray<NonterminalToken>();
			var childIndexStack = new SimpleArray<int>();

			var rootToken = root;
			var childIndex = 0;

			var resultsList = new List<Token>();
			while (true)
			{
				if (childIndex < rootToken.Tokens.Length)
				{
					var childToken = rootToken.Tokens[childIndex];
					if (childToken.Symbol.Index != root.Symbol.Index)
					{
						resultsList.Add(childToken);
					}
					else
					{
						// when we return in tree with eq token - we increase depth and should skip it.
						if (PushLevel(ref rootToken, ref childIndex, tokenStack, childIndexStack, TreeWalkingType.LeftToRight))
						{
							continue;
						}
					}
				}

				if (childIndex >= rootToken.Tokens.Length && tokenStack.Length == 0)
				{
					return resultsList;
				}

				// pop from token heap.
				if (!PopLevel(ref rootToken, ref childIndex, tokenStack, childIndexStack, TreeWalkingType.LeftToRight))
				{
					childIndex++;
				}
			}
		}

		// finds terminal token
		internal static TerminalToken FindTerminal(NonterminalToken rootToken, LocationType locationType)
		{
			var tokenStack = new SimpleArray<NonterminalToken>();
			var childIndexStack = new SimpleArray<int>();

			var nonterminalToken = rootToken;

			// initialize of start token index.
			var childIndex = (locationType == LocationType.Start) ? 0 : nonterminalToken.Tokens.Length - 1;

			// get terminal token.
			while (true)
			{
				if (childIndex >= 0 && (childIndex < nonterminalToken.Tokens.Length && nonterminalToken.Tokens[childIndex].IsTerminal))
				{
					return nonterminalToken.Tokens[childIndex].AsTerminal;
				}

				var walkingType = (locationType == LocationType.Start) ? TreeWalkingType.LeftToRight : TreeWalkingType.RightToLeft;

				if (!PushLevel(ref nonterminalToken, ref childIndex, tokenStack, childIndexStack, walkingType))
				{
					if (childIndex < 0 || childIndex >= nonterminalToken.Tokens.Length)
					{
						// Stops only when the root level runs out of children; a nested level that
						// runs out pops back to its parent instead.
						if (tokenStack.Length == 0)
						{
							// not found
							return null;
						}
					}

					// pop child token from stack
					if (!PopLevel(ref nonterminalToken, ref childIndex, tokenStack, childIndexStack, walkingType))
					{
						// Steps towards the far end when the current child is a terminal-free or
						// empty nonterminal.
						childIndex = (locationType == LocationType.Start) ? childIndex + 1 : childIndex - 1;
					}
				}
			}
		}

		/// <summary>
		/// Collects every terminal left to right. A nonterminal is entered only if it is in
		/// enterIds, when given, and not in notEnterIds. Unless isSortedIds is set, both arrays are
		/// sorted in place.
		/// </summary>
		internal static List<TerminalToken> FindTerminals(NonterminalToken root, int[] enterIds, int[] notEnterIds, bool isSortedIds)
		{
			var tokenStack = new SimpleArray<NonterminalToken>();
			var childIndexStack = new SimpleArray<int>();

			var rootToken = root;
			var childIndex = 0;

			if (enterIds != null && isSortedIds == false && enterIds.Length > 1)
			{
				Array.Sort(enterIds);
			}

			if (notEnterIds != null && isSortedIds == false && notEnterIds.Length > 1)
			{
				Array.Sort(notEnterIds);
			}

			var resultsList = new List<TerminalToken>();
			while (true)
			{
				if (childIndex < rootToken.Tokens.Length)
				{
					var childToken = rootToken.Tokens[childIndex];

					// add to results
					if (childToken.IsTerminal)
					{
						resultsList.Add(childToken.AsTerminal);
					}

					// we continue search in tree
					if (childToken.IsNonterminal)
					{
						if (enterIds == null || Array.BinarySearch(enterIds, childToken.Symbol.Index) >= 0)
						{
							if (notEnterIds == null || Array.BinarySearch(notEnterIds, childToken.Symbol.Index) < 0)
							{
								if (PushLevel(ref rootToken, ref childIndex, tokenStack, childIndexStack, TreeWalkingType.LeftToRight))
								{
									continue;
								}
							}
						}
					}
				}

				// when we process root token and tokenHeap is empty - we return found tokens, it will be end of recursion
				if (childIndex >= rootToken.Tokens.Length && tokenStack.Length == 0)
				{
					return resultsList;
				}

				// pop from token heap.
				if (!PopLevel(ref rootToken, ref childIndex, tokenStack, childIndexStack, TreeWalkingType.LeftToRight))
				{
					// go to next token
					childIndex++;
				}
			}
		}

		/// <summary>
		/// Same walk as the array overload, testing membership by symbol-index bits.
		/// </summary>
		internal static List<TerminalToken> FindTerminals(NonterminalToken root, BitSet enterIds, BitSet notEnterIds)
		{
			var tokenStack = new SimpleArray<NonterminalToken>();
			var childIndexStack = new SimpleArray<int>();

			var rootToken = root;
			var childIndex = 0;

			var resultsList = new List<TerminalToken>();
			while (true)
			{
				if (childIndex < rootToken.Tokens.Length)
				{
					var childToken = rootToken.Tokens[childIndex];

					// add to results
					if (childToken.IsTerminal)
					{
						resultsList.Add(childToken.AsTerminal);
					}

					// we continue search in tree
					if (childToken.IsNonterminal)
					{
						// A null set means no restriction.
						if (enterIds == null || enterIds.GetBit(childToken.Symbol.Index))
						{
							if (notEnterIds == null || !notEnterIds.GetBit(childToken.Symbol.Index))
							{
								if (PushLevel(ref rootToken, ref childIndex, tokenStack, childIndexStack, TreeWalkingType.LeftToRight))
								{
									continue;
								}
							}
						}
					}
				}

				// when we process root token and tokenHeap is empty - we return found tokens, it will be end of recursion
				if (childIndex >= rootToken.Tokens.Length && tokenStack.Length == 0)
				{
					return resultsList;
				}

				// pop from token heap.
				if (!PopLevel(ref rootToken, ref childIndex, tokenStack, childIndexStack, TreeWalkingType.LeftToRight))
				{
					// go to next token
					childIndex++;
				}
			}
		}

		// find with stack in recursive mode
		internal static List<Token> FindTokens(NonterminalToken root, BitSet symbolIds, bool isRecursive, BitSet enterIds,
			BitSet notEnterIds, bool isReturnFirstFoundToken)
		{
			var tokenStack = new SimpleArray<NonterminalToken>();
			var childIndexStack = new SimpleArray<int>();

			var rootToken = root;
			var childIndex = 0;

			var resultsList = new List<Token>();
			while (true)
			{
				if (childIndex < rootToken.Tokens.Length)
				{
					var childToken = rootToken.Tokens[childIndex];

					// root token
					if (symbolIds.GetBit(childToken.Symbol.Index))
					{
						resultsList.Add(childToken);
						if (isReturnFirstFoundToken)
						{
							return resultsList;
						}
					}

					// we continue search in tree with terminal
					if (isRecursive && childToken.IsNonterminal)
					{
						if (enterIds == null || enterIds.GetBit(childToken.Symbol.Index))
						{
							if (notEnterIds == null || !notEnterIds.GetBit(childToken.Symbol.Index))
							{
								if (PushLevel(ref rootToken, ref childIndex, tokenStack, childIndexStack, TreeWalkingType.LeftToRight))
								{
									continue;
								}
							}
						}
					}
				}

				// when we process root token and tokenHeap is empty - we return found tokens, it will be end of recursion
				if (childIndex >= rootToken.Tokens.Length && tokenStack.Length == 0)
				{
					return resultsList;
				}

				// pop from token heap.
				if (isRecursive)
				{
					if (PopLevel(ref rootToken, ref childIndex, tokenStack, childIndexStack,
						TreeWalkingType.LeftToRight))
					{
						continue;
					}
				}

				// go to next token
				childIndex++;
			}
		}

		#endregion
	}
}
