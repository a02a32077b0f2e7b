/*
 * Recognizes a parser stack that fits this analyzer's head and takes a table name from a quoted
 * string literal among its tokens. The result is a CreateIndexContextDefinition marked exact or
 * not, depending on which check passed. It returns null when neither check matches.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.HeaderStackAnalyzers
{
	internal class DbccDbReIndexIndexStackAnalyzer : SimpleStackAnalyzer
	{
		internal DbccDbReIndexIndexStackAnalyzer(ParserContext context) : base(context)
		{

		}

		public override DataType ObjectType
		{
			get { return Serialization.DataType.DbccDbReIndexIndexStackAnalyzer; }
		}

		public override ContextDefinition GetMatchedContext(ParserStack stack, int[] head)
		{
			if (CheckExactContext(stack, head))
			{
				CreateIndexContextDefinition result = new CreateIndexContextDefinition(Context, true);
				return GetTableName(stack, head, result);
			}

			if (CheckContext(stack, head))
			{
				CreateIndexContextDefinition result = new CreateIndexContextDefinition(Context, false);
				return GetTableName(stack, head, result);
			}

			return null;
		}

		private ContextDefinition GetTableName(ParserStack stack, int[] head, CreateIndexContextDefinition result)
		{
			List<Token> tokens = new List<Token>();

			// Reads head.Length + 1 stack entries. Null entries are counted but skipped. The list
			// is then reversed so it is scanned in the opposite order to stack.Tokens.
			int count = 0;
			foreach (Token token in stack.Tokens)
			{
				if (token != null)
				{
					tokens.Add(token);
				}

				count++;
				if (count > head.Length)
				{
					break;
				}
			}

			tokens.Reverse();

			for (int i = 0; i < tokens.Count; i++)
			{
				switch (tokens[i].Symbol.Index)
				{
					case 2104:      // string - ID
						string text = GrammarParserHelper.GetText(tokens[i]);
						// Only text that starts with a quote is used. The outer quotes are removed
						// and doubled quotes are collapsed. Example: 'a''b' becomes a'b, and 'abc
						// with no closing quote becomes abc. When several strings qualify, the
						// last one scanned sets TableName.
						if (text[0] == '\'')
						{
							text = text.Length > 1 && text[text.Length - 1] == '\'' ? text.Substring(1, text.Length - 2) : text.Substring(1);

							text = text.Replace("''", "'");

							result.TableName = new ObjectName(text);
						}
						break;
				}
			}

			return result;
		}
	}
}
