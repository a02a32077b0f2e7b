using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Base
{
	/// <summary>
	///     Class FormatterEntryList that holds all Formatter class based objects, referencing the token/symbol and
	///     pointing to the next node.
	/// </summary>
	internal class FormatterEntryList
	{
		/// <summary>
		///     Gets a value indicating whether this instance is empty.
		/// </summary>
		/// <value><c>true</c> if this instance is empty; otherwise, <c>false</c>.</value>
		internal bool IsEmpty => this.data.Count == 0 && this.data2.Count == 0;

		// holds identifier-based formatter dependencies (token index)
		protected readonly Dictionary<int, List<IFormatter>> data = new Dictionary<int, List<IFormatter>>();
		// holds type-based formatters (grammar symbols)
		protected readonly Dictionary<SymbolType, List<IFormatter>> data2 = new Dictionary<SymbolType, List<IFormatter>>();

		/// <summary>
		///     Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		///     A string that represents the current object.
		/// </returns>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			if (this.IsEmpty)
			{
				sb.Append("Empty");
			}
			else
			{
				foreach (KeyValuePair<int, List<IFormatter>> kvp in this.data)
				{
					sb.AppendFormat("Token [{0}]:", kvp.Key);
					sb.Append(Environment.NewLine);
					foreach (IFormatter formatter in kvp.Value)
					{
						// Uses a hard-coded CRLF while the headers use Environment.NewLine; on
						// Windows both print the same.
						sb.AppendFormat("\t[{0}]\r\n", formatter);
					}
				}

				sb.AppendLine();

				foreach (KeyValuePair<SymbolType, List<IFormatter>> kvp in this.data2)
				{
					sb.AppendFormat("SymbolType [{0}]:", kvp.Key);
					sb.Append(Environment.NewLine);
					foreach (IFormatter formatter in kvp.Value)
					{
						sb.AppendFormat("\t[{0}]\r\n", formatter);
					}
				}
			}

			return sb.ToString();
		}

		/// <summary>
		///     Adds the specified type to formatting mapping.
		/// </summary>
		/// <param name="symbolType">Type of the symbol.</param>
		/// <param name="formatter">Formatter.</param>
		internal void Add(SymbolType symbolType, IFormatter formatter)
		{
			// Several formatters may share one symbol type; they run in the order they were added.
			if (this.data2.TryGetValue(symbolType, out List<IFormatter> entries))
			{
				entries.Add(formatter);
			}
			else
			{
				entries = new List<IFormatter> { formatter };
				this.data2.Add(symbolType, entries);
			}
		}

		/// <summary>
		///     Adds the specified tokenIndex to formatting mapping.
		/// </summary>
		/// <param name="tokenId">The tokenIndex.</param>
		/// <param name="formatter">Reference to the formatter.</param>
		/// <param name="grammar">Reference to the grammar. We need this to access the SymbolTable (to identify tokenIndex by symbol name).</param>
		internal void Add(int tokenId, IFormatter formatter, Grammar grammar)
		{
			this.Add(new FormatterEntry(tokenId, formatter, grammar));
		}

		/// <summary>
		///     Adds the specified mapping.
		/// </summary>
		/// <param name="entry">The entry.</param>
		internal void Add(FormatterEntry entry)
		{
			// Duplicate token indexes append to the list rather than replace, so adding the same
			// formatter twice makes it run twice.
			if (this.data.TryGetValue(entry.TokenIndex, out List<IFormatter> entries))
			{
				// a formatter entry with the same tokenIndex already exists
				// just add a new formatter
				entries.Add(entry.Formatter);
			}
			else
			{
				// first formatter entry with the specified tokenIndex
				entries = new List<IFormatter> { entry.Formatter };
				this.data.Add(entry.TokenIndex, entries);
			}
		}

		/// <summary>
		///     Resets the field to an "initialized" state.
		/// </summary>
		internal void Clear()
		{
			this.data.Clear();
			this.data2.Clear();
		}

		/// <summary>
		///     Checks the formatting rules and apply the appropriate formatters
		/// </summary>
		/// <param name="token">The token.</param>
		/// <param name="formattingContext">The formatting context.</param>
		internal virtual void RunFormatters(Token token, FormattingContext formattingContext)
		{
			// Index-based formatters always run before type-based ones for the same token; moving
			// these blocks changes the order in which formatters see the token.
			if (this.data.Count > 0 && this.data.TryGetValue(token.Symbol.Index, out List<IFormatter> entries))
			{
				// token index-based formatters
				foreach (IFormatter formatter in entries)
				{
					formatter.RunFormat(token, formattingContext);
				}
			}

			// A token can match both maps, and then it is formatted by both sets of formatters.
			if (this.data2.Count > 0 && this.data2.TryGetValue(token.Symbol.SymbolType, out entries))
			{
				// symbol type based formatters
				foreach (IFormatter formatter in entries)
				{
					formatter.RunFormat(token, formattingContext);
				}
			}
		}
	}
}
