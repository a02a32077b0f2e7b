using System;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.GrammarParser.Helpers
{
	/// <summary>
	/// Provides helper methods to work with tokens.
	/// </summary>
	public static class TokenHelper
	{
		#region Methods

		/// <summary>
		/// Clear leftmost and rightmost terminals in the upper hierarchy.
		/// </summary>
		/// <param name="rootToken">Sets the root token.</param>
		public static void ClearMostBinding(NonterminalToken rootToken)
		{
			while (rootToken != null)
			{
				// Clears the cached ends from the given token up to the top of the tree, since any
				// of them may include the changed part.
				rootToken.InternalLeftmostTerminal = null;
				rootToken.InternalRightmostTerminal = null;
				rootToken = rootToken.Parent;
			}
		}// ClearMostBinding method

		/// <summary>
		/// Binds all tokens in an AST (Abstract Syntax Tree) to make the process of token navigation easier.
		/// </summary>
		/// <param name="rootToken">Sets the root token in AST.</param>
		/// <param name="leftTerminalToken">Binds the terminal left of the token in AST.</param>
		/// <param name="rightTerminalToken">Binds the terminal right of the token in AST.</param>
		/// <remarks>Call this method only when tokens in AST are reconstructed.</remarks>
		public static void Bind(NonterminalToken rootToken, TerminalToken leftTerminalToken, TerminalToken rightTerminalToken)
		{
			// Walk through syntax tree
			SimpleArray<NonterminalToken> tokenStack = new SimpleArray<NonterminalToken>();
			// Holds the child index of each nonterminal on tokenStack, so after a pop the walk
			// moves on to the next sibling.
			SimpleArray<int> childIndexStack = new SimpleArray<int>();
			NonterminalToken nonterminalToken = rootToken;
			// Terminal links reach out to the tokens passed in, so a rebound subtree joins its
			// neighbours on both sides.
			int childIndex = 0;
			TerminalToken leftTerminal = leftTerminalToken;
			while (true)
			{
				// Runs over each child once, before the walk descends into it.
				if (childIndex < nonterminalToken.Tokens.Length)
				{
					// Sets the parent
					NonterminalToken node = nonterminalToken;
					Token token = node.Tokens[childIndex];
					// Parent and index are set before any descent, so every token in the tree gets
					// both.
					token.Parent = node;
					// Assigns token position
					token.ChildIndex = childIndex;

					if (token.IsTerminal)
					{
						// Sets sibling relationship betweeen tokens
						if (leftTerminal != null)
						{
							// Links both ways with the last terminal seen, so the terminals form
							// one chain in reading order.
							token.AsTerminal.SetPreviousTerminal(leftTerminal);
							leftTerminal.SetNextTerminal(token.AsTerminal);
						}
						leftTerminal = token.AsTerminal;
						// Set the most terminal of the token
						if (node.InternalLeftmostTerminal == null)
						{
							// The first terminal met under this node is its leftmost one; each
							// later one replaces the rightmost.
							node.InternalLeftmostTerminal = token.AsTerminal;
						}
						node.InternalRightmostTerminal = token.AsTerminal;
					}
				}
				// Descends into a nonterminal child that has children; an empty child keeps null
				// ends.
				if (TokenHelper.PushLevel(ref nonterminalToken, ref childIndex, tokenStack, childIndexStack, TreeWalkingType.LeftToRight))
				{
					continue;
				}
				else
				{
					// The walk ends once the root has no more children and no level is pending.
					if (childIndex >= nonterminalToken.Tokens.Length && tokenStack.Length == 0)
					{
						// Sets last sibling relationship betweeen tokens
						if (leftTerminal != null)
						{
							// Links the last terminal in the tree to the given right neighbour; if
							// the tree has no terminal, the left and right tokens are not linked
							// to each other.
							leftTerminal.SetNextTerminal(rightTerminalToken);
							if (rightTerminalToken != null)
							{
								rightTerminalToken.SetPreviousTerminal(leftTerminal);
							}
						}
						break;
					}
					else if (TokenHelper.PopLevel(ref nonterminalToken, ref childIndex, tokenStack, childIndexStack, TreeWalkingType.LeftToRight))
					{
						// Set the most binding terminal
						Token token = nonterminalToken.Tokens[childIndex - 1];
						// The child just finished is at childIndex - 1, since PopLevel has already
						// moved the index past it. Its ends apply to the parent unless the parent
						// already has a leftmost terminal.
						if (nonterminalToken.InternalLeftmostTerminal == null && token.AsNonterminal.InternalLeftmostTerminal != null)
						{
							nonterminalToken.InternalLeftmostTerminal = token.AsNonterminal.LeftmostTerminal;
						}
						if (token.AsNonterminal.InternalRightmostTerminal != null)
						{
							nonterminalToken.InternalRightmostTerminal = token.AsNonterminal.RightmostTerminal;
						}
					}
					else
					{
						// The current child was a terminal, or a nonterminal with no children, so
						// move to the next sibling.
						childIndex++;
					}
				}
			}
		}// Bind method

		/// <summary>
		/// Provides keeping state information about nonterminal tokens in AST.
		/// </summary>
		/// <param name="nonterminalToken">Specifies the current nonterminal token which processes when the routine is invoked.</param>
		/// <param name="childIndex">Specifies the index of the token in the current nonterminal token. If the method returns true this argument is modified to specify a child index new level of the token.</param>
		/// <param name="tokenStack">Keeps visited hierarchy of the nonterminal tokens.</param>
		/// <param name="childIndexStack">Keeps indexes of the visited tokens which are pushed to the <paramref name="tokenStack"/> list.</param>
		/// <param name="walkingType">Specifies the direction of walking through the syntax tree.</param>
		/// <returns>True - if a lower level of the hierarchy was visited for the current nonterminal token; otherwise - false.</returns>
		public static bool PushLevel(ref NonterminalToken nonterminalToken, ref int childIndex,
			SimpleArray<NonterminalToken> tokenStack, SimpleArray<int> childIndexStack, TreeWalkingType walkingType)
		{
			// Arguments are checked on each call, so the walk loops pay these checks at every
			// step.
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

			// Check valid range for the child index
			if (childIndex >= 0 && childIndex < nonterminalToken.Tokens.Length)
			{
				// Visit a new level for the child token, it must be nonterminal
				NonterminalToken childNonterminalToken = nonterminalToken.Tokens[childIndex] as NonterminalToken;
				// Terminal children cannot be entered, so the result is false.
				if (childNonterminalToken != null)
				{
					// The child token does not have children, so returns false
					if (childNonterminalToken.Tokens.Length == 0)
					{
						// Entering an empty nonterminal would leave an index outside its children,
						// so the caller has to step past it instead.
						return false;
					}
					// Remember the current nonterminal for the next iteration
					tokenStack.Add(nonterminalToken);
					// Remember the child index
					childIndexStack.Add(childIndex);
					// Reset the token index
					nonterminalToken = childNonterminalToken;
					// Right-to-left walks start at the last child, so they can reach the rightmost
					// terminal first.
					childIndex = walkingType == TreeWalkingType.LeftToRight ? 0 : nonterminalToken.Tokens.Length - 1;
					// Move up to the lower a level
					return true;
				}
			}
			// False leaves both the node and the index unchanged.
			return false;
		}// PushLevel method

		/// <summary>
		/// Provides keeping state information about nonterminal tokens in AST.
		/// </summary>
		/// <param name="nonterminalToken">Specifies the current nonterminal token which processes when the routine is invoked.</param>
		/// <param name="childIndex">Specifies the index of the token in the current nonterminal token. If the method returns true this argument is modified to specify a child index
		/// new level of the token.</param>
		/// <param name="tokenStack">Keeps visited hierarchy of the nonterminal tokens.</param>
		/// <param name="childIndexStack">Keeps indexes of the visited tokens which are pushed to the <paramref name="tokenStack"/> list.</param>
		/// <param name="walkingType">Specifies the direction of walking through the syntax tree.</param>
		/// <returns>True - if level of the hierarchy was changed to the higher one for the current nonterminal token; otherwise
		/// - false.</returns>
		public static bool PopLevel(ref NonterminalToken nonterminalToken, ref int childIndex,
			SimpleArray<NonterminalToken> tokenStack, SimpleArray<int> childIndexStack, TreeWalkingType walkingType)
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

			// Check free of token children
			if (childIndex < 0 || childIndex >= nonterminalToken.Tokens.Length)
			{
				// Requires a pending level; with empty stacks RemoveAt throws, so callers must
				// check for the end of the walk first.
				nonterminalToken = tokenStack.RemoveAt(tokenStack.Length - 1);
				childIndex = childIndexStack.RemoveAt(childIndexStack.Length - 1);
				// Steps past the child that was just finished, in the walking direction.
				childIndex = walkingType == TreeWalkingType.LeftToRight ? childIndex + 1 : childIndex - 1;

				// Move down to the higher a level
				return true;
			}
			// Nothing changes while the index is still inside the current node.
			return false;
		}// PopLevel method

		/// <summary>
		/// Finds a list of tokens with specified token symbols.
		/// </summary>
		/// <param name="root">Specifies the root token in AST to search.</param>
		/// <param name="symbolIds">Specifies the token symbols to search.</param>
		/// <param name="isRecursive">Specifies whether to search recursively.</param>
		/// <param name="enterIds">Specifies the token symbol to enter to search deeper in the hierarchy in recursion mode. In the case null value all nonterminal symbols are valid.</param>
		/// <param name="notEnterIds">Specifies the token symbol not to enter to search there in the hierarchy in recursion mode.</param>
		/// <param name="isSortedIds">Specifies a flag which indicates that the passed symbol identifers are sorted and real sorting is not needed to be performed.</param>
		/// <param name="isReturnFirstFoundToken">Specifies whether to stop search after the first found token in the hierarchy.</param>
		/// <returns>The list of tokens.</returns>
		public static List<Token> FindTokens(NonterminalToken root, int[] symbolIds, bool isRecursive,
			int[] enterIds, int[] notEnterIds, bool isSortedIds, bool isReturnFirstFoundToken)
		{
			// Walk through syntax tree
			SimpleArray<NonterminalToken> tokenStack = new SimpleArray<NonterminalToken>();
			// Tokens are checked in document order, so the first match found is the leftmost one.
			SimpleArray<int> childIndexStack = new SimpleArray<int>();
			NonterminalToken nonterminalToken = root;
			int childIndex = 0;

			// Sort
			if (!isSortedIds && symbolIds.Length > 1)
			{
				// The given arrays are sorted in place, which changes the caller's arrays;
				// BinarySearch below needs them sorted.
				Array.Sort(symbolIds);
			}
			if (enterIds != null && !isSortedIds && enterIds.Length > 1)
			{
				Array.Sort(enterIds);
			}
			if (notEnterIds != null && !isSortedIds && notEnterIds.Length > 1)
			{
				Array.Sort(notEnterIds);
			}

			List<Token> res = new List<Token>();
			while (true)
			{
				if (childIndex < nonterminalToken.Tokens.Length)
				{
					Token token = nonterminalToken.Tokens[childIndex];
					// The symbol list is required; null throws here.
					if (Array.BinarySearch(symbolIds, token.Symbol.Index) >= 0)
					{
						res.Add(token);
						if (isReturnFirstFoundToken)
						{
							// Stops at the first match in pre-order, checking a node before any of
							// its children.
							return res;
						}
					}
					// Move down
					if (isRecursive && token.IsNonterminal)
					{
						// Check valid range symbol of the child, because of parser is just stopped
						if ((enterIds == null || Array.BinarySearch(enterIds, token.Symbol.Index) >= 0) &&
							(notEnterIds == null || Array.BinarySearch(notEnterIds, token.Symbol.Index) < 0) &&
							PushLevel(ref nonterminalToken, ref childIndex, tokenStack, childIndexStack, TreeWalkingType.LeftToRight))
						{
							// A nonterminal that matches is still entered if it is allowed, so
							// nested matches are found as well.
							continue;
						}
					}
				}
				// Without recursion this is the only way out, and it runs once the root's children
				// are used up.
				if (childIndex >= nonterminalToken.Tokens.Length && tokenStack.Length == 0)
				{
					break;
				}
				// Move up
				if (isRecursive && PopLevel(ref nonterminalToken, ref childIndex, tokenStack, childIndexStack, TreeWalkingType.LeftToRight))
				{
					continue;
				}
				childIndex++;
			}
			return res;		}// FindTokens method

		/// <summary>
		/// Finds a list of tokens with specified token symbols.
		/// </summary>
		/// <param name="root">Specifies the root token in AST to search.</param>
		/// <param name="symbolIds">Specifies the token symbols to search.</param>
		/// <param name="isRecursive">Specifies whether to search recursively.</param>
		/// <param name="enterIds">Specifies the token symbol to enter to search deeper in the hierarchy in recursion mode. In the case null value all nonterminal symbols are valid.</param>
		/// <param name="notEnterIds">Specifies the token symbol not to enter to search there in the hierarchy in recursion mode.</param>
		/// <param name="isReturnFirstFoundToken">Specifies whether to stop search after the first found token in the hierarchy.</param>
		/// <returns>The list of tokens.</returns>
		internal static List<Token> FindTokens(NonterminalToken root, BitSet symbolIds, bool isRecursive, BitSet enterIds,
			BitSet notEnterIds, bool isReturnFirstFoundToken)
		{
			// Walk through syntax tree
			SimpleArray<NonterminalToken> tokenStack = new SimpleArray<NonterminalToken>();
			// Same walk as the array version, but each symbol is tested against a bit set, so
			// nothing is sorted.
			SimpleArray<int> childIndexStack = new SimpleArray<int>();
			NonterminalToken nonterminalToken = root;
			int childIndex = 0;
			List<Token> res = new List<Token>();
			while (true)
			{
				if (childIndex < nonterminalToken.Tokens.Length)
				{
					Token token = nonterminalToken.Tokens[childIndex];
					// Every symbol index in the tree must be within range of the bit set.
					if (symbolIds.GetBit(token.Symbol.Index))
					{
						res.Add(token);
						if (isReturnFirstFoundToken)
						{
							return res;
						}
					}
					// Move down
					if (isRecursive && token.IsNonterminal)
					{
						// Check valid range symbol of the child, because of parser is just stopped
						if ((enterIds == null || enterIds.GetBit(token.Symbol.Index)) &&
							(notEnterIds == null || !notEnterIds.GetBit(token.Symbol.Index)) &&
							PushLevel(ref nonterminalToken, ref childIndex, tokenStack, childIndexStack, TreeWalkingType.LeftToRight))
						{
							continue;
						}
					}
				}
				if (childIndex >= nonterminalToken.Tokens.Length && tokenStack.Length == 0)
				{
					break;
				}
				// Move up
				if (isRecursive && PopLevel(ref nonterminalToken, ref childIndex, tokenStack, childIndexStack, TreeWalkingType.LeftToRight))
				{
					continue;
				}
				childIndex++;
			}
			return res;
		}// FindTokens method

		/// <summary>
		/// Find the left terminal or the right terminal token.
		/// </summary>
		/// <param name="rootToken">Specifies the root token for the search.</param>
		/// <param name="locationType">Specifies the left or the right terminal.</param>
		/// <returns>The found terminal token.</returns>
		internal static TerminalToken FindTerminal(NonterminalToken rootToken, LocationType locationType)
		{
			// Walk through syntax tree
			SimpleArray<NonterminalToken> tokenStack = new SimpleArray<NonterminalToken>();
			SimpleArray<int> childIndexStack = new SimpleArray<int>();
			NonterminalToken nonterminalToken = rootToken;
			// First starts at the leftmost child and Last at the rightmost; the later steps keep
			// to that direction.
			int childIndex = locationType == LocationType.First ? 0 : nonterminalToken.Tokens.Length - 1;
			while (true)
			{
				// Check the specified token to nonterminal
				if (childIndex >= 0 && childIndex < nonterminalToken.Tokens.Length)
				{
					Token token = nonterminalToken.Tokens[childIndex];
					if (token.IsTerminal)
					{
						// The first terminal met in the walking direction is the result, found
						// without using the cached ends.
						return token.AsTerminal;
					}
				}
				TreeWalkingType walkingType = locationType == LocationType.First ? TreeWalkingType.LeftToRight : TreeWalkingType.RightToLeft;
				// Move down
				if (PushLevel(ref nonterminalToken, ref childIndex, tokenStack, childIndexStack, walkingType))
				{
					continue;
				}
				else
				{
					// An index below zero means a right-to-left walk has run out of children.
					if (childIndex < 0 || childIndex >= nonterminalToken.Tokens.Length)
					{
						if (tokenStack.Length == 0)
						{
							break;
						}
					}
					// Move up
					if (!PopLevel(ref nonterminalToken, ref childIndex, tokenStack, childIndexStack, walkingType))
					{
						// Reached only when the index is still inside the node: the child is an
						// empty nonterminal, so step past it.
						childIndex = locationType == LocationType.First ? childIndex + 1 : childIndex - 1;
					}
				}
			}
			// Reached when the tree holds no terminal.
			return null;
		}// FindTerminal method

		/// <summary>
		/// Finds all terminals in the token child.
		/// </summary>
		/// <param name="root">Specifies the root token to search for.</param>
		/// <param name="enterIds">Specifies the token symbol to enter to search deeper in the hierarchy in recursion mode. In the case null value all nonterminal symbols are valid.</param>
		/// <param name="notEnterIds">Specifies the token symbol not to enter to search there in the hierarchy in recursion mode.</param>
		/// <param name="isSortedIds">Specifies a flag which indicates that the passed symbol identifers are sorted and real sorting is not needed to be performed.</param>
		/// <returns>The list of found terminals.</returns>
		internal static List<TerminalToken> FindTerminals(NonterminalToken root, int[] enterIds, int[] notEnterIds, bool isSortedIds)
		{
			// Walk through syntax tree
			SimpleArray<NonterminalToken> tokenStack = new SimpleArray<NonterminalToken>();
			SimpleArray<int> childIndexStack = new SimpleArray<int>();
			NonterminalToken nonterminalToken = root;
			int childIndex = 0;

			// Sort
			if (enterIds != null && !isSortedIds && enterIds.Length > 1)
			{
				// Sorts the caller's arrays in place so that BinarySearch gives correct results.
				Array.Sort(enterIds);
			}
			if (notEnterIds != null && !isSortedIds && notEnterIds.Length > 1)
			{
				Array.Sort(notEnterIds);
			}

			List<TerminalToken> res = new List<TerminalToken>();
			while (true)
			{
				if (childIndex < nonterminalToken.Tokens.Length)
				{
					// Terminals are collected in reading order, so the list runs left to right.
					Token token = nonterminalToken.Tokens[childIndex];
					if (token.IsTerminal)
					{
						res.Add(token.AsTerminal);
					}
					// Move down
					if (token.IsNonterminal)
					{
						// Check valid range symbol of the child, because of parser is just stopped
						if ((enterIds == null || Array.BinarySearch(enterIds, token.Symbol.Index) >= 0) &&
							(notEnterIds == null || Array.BinarySearch(notEnterIds, token.Symbol.Index) < 0) &&
							PushLevel(ref nonterminalToken, ref childIndex, tokenStack, childIndexStack, TreeWalkingType.LeftToRight))
						{
							continue;
						}
					}
				}
				if (childIndex >= nonterminalToken.Tokens.Length && tokenStack.Length == 0)
				{
					break;
				}
				// Move up
				if (!PopLevel(ref nonterminalToken, ref childIndex, tokenStack, childIndexStack, TreeWalkingType.LeftToRight))
				{
					childIndex++;
				}
			}
			return res;
		}// FindTerminals method

		/// <summary>
		/// Finds all terminals in the token child.
		/// </summary>
		/// <param name="root">Specifies the root token to search for.</param>
		/// <param name="enterIds">Specifies the token symbol to enter to search deeper in the hierarchy in recursion mode.
		/// In the case null value all nonterminal symbols are valid.</param>
		/// <param name="notEnterIds">Specifies the token symbol not to enter to search there in the hierarchy in recursion mode.
		/// </param>
		/// <returns>The list of found terminals.</returns>
		internal static List<TerminalToken> FindTerminals(NonterminalToken root, BitSet enterIds, BitSet notEnterIds)
		{
			// Walk through syntaxtree
			SimpleArray<NonterminalToken> tokenStack = new SimpleArray<NonterminalToken>();
			SimpleArray<int> childIndexStack = new SimpleArray<int>();
			NonterminalToken nonterminalToken = root;
			int childIndex = 0;
			List<TerminalToken> res = new List<TerminalToken>();
			while (true)
			{
				if (childIndex < nonterminalToken.Tokens.Length)
				{
					Token token = nonterminalToken.Tokens[childIndex];
					if (token.IsTerminal)
					{
						// Unlike the array version, the symbol sets here are never sorted or
						// changed.
						res.Add(token.AsTerminal);
					}
					// Move down
					if (token.IsNonterminal)
					{
						// Check valid range symbol of the child, because of parser is just stopped
						if ((enterIds == null || enterIds.GetBit(token.Symbol.Index)) &&
							(notEnterIds == null || !notEnterIds.GetBit(token.Symbol.Index)) &&
							PushLevel(ref nonterminalToken, ref childIndex, tokenStack, childIndexStack, TreeWalkingType.LeftToRight))
						{
							continue;
						}
					}
				}
				if (childIndex >= nonterminalToken.Tokens.Length && tokenStack.Length == 0)
				{
					break;
				}
				// Move up
				if (!PopLevel(ref nonterminalToken, ref childIndex, tokenStack, childIndexStack, TreeWalkingType.LeftToRight))
				{
					childIndex++;
				}
			}
			return res;
		}// FindTerminals method

		/// <summary>
		/// Finds tokens in list which a sequence from the root token symbol and items in the list.
		/// </summary>
		/// <remarks>This method has no optimization and uses for testing purpose only.</remarks>
		/// <param name="root">Specifies the root nonterminal token of list.</param>
		/// <returns>The found list of tokens.</returns>
		internal static List<Token> FindListTokens(NonterminalToken root)
		{
			// Walk through syntax tree
			SimpleArray<NonterminalToken> tokenStack = new SimpleArray<NonterminalToken>();
			SimpleArray<int> childIndexStack = new SimpleArray<int>();
			NonterminalToken nonterminalToken = root;
			int childIndex = 0;
			List<Token> res = new List<Token>();
			while (true)
			{
				if (childIndex < nonterminalToken.Tokens.Length)
				{
					Token token = nonterminalToken.Tokens[childIndex];
					// Children with the root's own symbol are entered instead of returned,
					// flattening a list that is built by recursion into its items.
					if (token.Symbol.Index != root.Symbol.Index)
					{
						res.Add(token);
					}
					else if (PushLevel(ref nonterminalToken, ref childIndex, tokenStack, childIndexStack, TreeWalkingType.LeftToRight))
					{
						continue;
					}
				}
				if (childIndex >= nonterminalToken.Tokens.Length && tokenStack.Length == 0)
				{
					break;
				}
				// Move up
				if (!PopLevel(ref nonterminalToken, ref childIndex, tokenStack, childIndexStack, TreeWalkingType.LeftToRight))
				{
					childIndex++;
				}
			}
			return res;
		}// FindListTokens method

		#region Relationship tokens between token and others
		/// <summary>
		/// Calculates the leftmost terminal for the token.
		/// </summary>
		/// <param name="token">The token for which calculate the leftmost terminal.</param>
		/// <returns>The terminal if calculating is successful - otherwise - null.</returns>
		internal static TerminalToken CalculateLeftmostTerminal(Token token)
		{
			// Calculate leftmost terminal, returns first terminal
			TerminalToken leftTerminalToken = token as TerminalToken;
			if (leftTerminalToken != null)
			{
				return leftTerminalToken;
			}
			NonterminalToken nonterminalToken = token as NonterminalToken;
			if (nonterminalToken != null)
			{
				// Uses the cached end first; the walk below runs only when none is set.
				if (nonterminalToken.LeftmostTerminal != null)
				{
					return nonterminalToken.LeftmostTerminal;
				}
				else
				{
					Token temp = nonterminalToken;
					Token previous;
					do
					{
						// Move level left
						previous = temp.Previous ?? temp.Parent;
						if (previous == null)
						{
							return null;
						}
						leftTerminalToken = previous as TerminalToken;
						if (leftTerminalToken != null)
						{
							return leftTerminalToken;
						}
						nonterminalToken = previous as NonterminalToken;
						if (nonterminalToken != null && nonterminalToken.RightmostTerminal != null)
						{
							// A preceding nonterminal gives its rightmost terminal, which is the
							// terminal nearest on the left.
							return nonterminalToken.RightmostTerminal;
						}
						temp = previous;
					}
					// Current nonterminal was binded and has no left terminal, so move one level
					while (true);
				}
			}
			return null;
		}// CalculateLeftmostTerminal method

		/// <summary>
		/// Calculates the rightmost terminal for the token.
		/// </summary>
		/// <param name="token">The token for which calculate the rightmost terminal.</param>
		/// <returns>The terminal if calculating is successful - otherwise - null.</returns>
		internal static TerminalToken CalculateRightmostTerminal(Token token)
		{
			// Calculate rightmost terminal, returns first terminal
			TerminalToken rightTerminalToken = token as TerminalToken;
			if (rightTerminalToken != null)
			{
				return rightTerminalToken;
			}
			NonterminalToken nonterminalToken = token as NonterminalToken;
			if (nonterminalToken != null)
			{
				if (nonterminalToken.RightmostTerminal != null)
				{
					return nonterminalToken.RightmostTerminal;
				}
				else
				{
					Token temp = nonterminalToken;
					Token next;
					do
					{
						// Move level right
						next = temp.Next ?? temp.Parent;
						if (next == null)
						{
							return null;
						}
						rightTerminalToken = next as TerminalToken;
						if (rightTerminalToken != null)
						{
							return rightTerminalToken;
						}
						nonterminalToken = next as NonterminalToken;
						if (nonterminalToken != null && nonterminalToken.LeftmostTerminal != null)
						{
							// A following nonterminal gives its leftmost terminal, which is the
							// terminal nearest on the right.
							return nonterminalToken.LeftmostTerminal;
						}
						temp = next;
					}
					// Current nonterminal was binded and has no right terminal, so move one level
					while (true);
				}
			}
			return null;
		}// CalculateRightmostTerminal method

		/// <summary>
		/// Calculates the previous terminal for the token.
		/// </summary>
		/// <param name="token">The token for which calculate the previous terminal.</param>
		/// <returns>The terminal if calculating is successful - otherwise - null.</returns>
		internal static TerminalToken CalculatePreviousTerminal(Token token)
		{
			TerminalToken terminalToken = token as TerminalToken;
			if (terminalToken != null)
			{
				// For a terminal the stored link is used, so it reflects the last Bind.
				return terminalToken.PreviousTerminal;
			}
			NonterminalToken nonterminalToken = token as NonterminalToken;
			if (nonterminalToken != null)
			{
				if (nonterminalToken.LeftmostTerminal != null)
				{
					// A node that has terminals takes the one just before its first terminal.
					return nonterminalToken.LeftmostTerminal.PreviousTerminal;
				}
				Token temp = nonterminalToken;
				while (true)
				{
					// Move level left
					Token previous = temp.Previous ?? temp.Parent;
					if (previous == null)
					{
						return null;
					}
					TerminalToken previousTerminalToken = previous as TerminalToken;
					if (previousTerminalToken != null)
					{
						return previousTerminalToken;
					}
					NonterminalToken previousNonterminalToken = previous as NonterminalToken;
					if (previousNonterminalToken != null && temp.Previous != null && previousNonterminalToken.RightmostTerminal != null)
					{
						return previousNonterminalToken.RightmostTerminal;
					}
					temp = previous;
					// Current nonterminal was binded and has no previous terminal, so move one level
				}
			}
			return null;
		}// CalculatePreviousTerminal method

		/// <summary>
		/// Calculates the next terminal.
		/// </summary>
		/// <param name="token">The token for which the next terminal is calculated.</param>
		/// <returns>The terminal if calculating is successful - otherwise - null.</returns>
		internal static TerminalToken CalculateNextTerminal(Token token)
		{
			TerminalToken terminalToken = token as TerminalToken;
			if (terminalToken != null)
			{
				return terminalToken.NextTerminal;
			}
			NonterminalToken nonterminalToken = token as NonterminalToken;
			if (nonterminalToken != null)
			{
				if (nonterminalToken.RightmostTerminal != null)
				{
					// A node that has terminals takes the one just after its last terminal.
					return nonterminalToken.RightmostTerminal.NextTerminal;
				}
				Token temp = nonterminalToken;
				while (true)
				{
					// Move level right
					Token next = temp.Next ?? temp.Parent;
					if (next == null)
					{
						return null;
					}
					TerminalToken nextTerminalToken = next as TerminalToken;
					if (nextTerminalToken != null)
					{
						return nextTerminalToken;
					}
					NonterminalToken nextNonterminalToken = next as NonterminalToken;
					if (nextNonterminalToken != null && temp.Next != null && nextNonterminalToken.LeftmostTerminal != null)
					{
						return nextNonterminalToken.LeftmostTerminal;
					}
					temp = next;
					// Current nonterminal was binded and has no next terminal, so move one level
				}
			}
			return null;
		}// CalculateNextTerminal method
		#endregion
		#endregion
	}// TokenHelper
}// SelsaRen.Common.GrammarParser.Helpers
