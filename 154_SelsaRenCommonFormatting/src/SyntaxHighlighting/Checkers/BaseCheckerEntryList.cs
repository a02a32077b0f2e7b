using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers
{
	/// <summary>
	/// Class that represents set of pairs of token checkers and handlers
	/// </summary>
	internal class BaseCheckerEntryList<T> where T : class
	{
		/// <summary>
		/// Collection of data
		/// </summary>
		private readonly Dictionary<int, List<BaseChecker<T>>> m_data = new Dictionary<int, List<BaseChecker<T>>>();

		/// <summary>
		/// Adds the specified entry.
		/// </summary>
		/// <param name="entry">The entry.</param>
		internal void Add(BaseCheckerEntry<T> entry)
		{
			// Several checkers can share one token index; they are kept in the order they were
			// added.
			List<BaseChecker<T>> values;
			if (m_data.TryGetValue(entry.TokenIndex, out values))
			{
				values.Add(entry.Generator);
			}
			else
			{
				values = new List<BaseChecker<T>>() { entry.Generator };
				m_data.Add(entry.TokenIndex, values);
			}
		}

		/// <summary>
		/// Runs the check.
		/// </summary>
		/// <param name="token">The token.</param>
		/// <param name="context">The context.</param>
		internal void RunCheck(Token token, T context)
		{
			List<BaseChecker<T>> values;
			// Tokens with no registered checker are skipped without doing anything.
			if (m_data.TryGetValue(token.Symbol.Index, out values))
			{
				// All checkers registered for the index run in registration order, and an
				// exception in one stops the rest.
				foreach (BaseChecker<T> generator in values)
				{
					generator.RunCheck(token, context);
				}
			}
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			if (m_data.Count == 0)
			{
				sb.Append("Empty");
			}
			else
			{
				foreach (KeyValuePair<int, List<BaseChecker<T>>> item in m_data)
				{
					sb.AppendFormat("Token [{0}]:", item.Key);
					sb.Append(Environment.NewLine);
					foreach (BaseChecker<T> entry in item.Value)
					{
						// The item lines use a fixed "\r\n" while the header lines use
						// Environment.NewLine.
						sb.AppendFormat("\t[{0}]\r\n", entry);
					}
				}
			}

			return sb.ToString();
		}
	}
}
