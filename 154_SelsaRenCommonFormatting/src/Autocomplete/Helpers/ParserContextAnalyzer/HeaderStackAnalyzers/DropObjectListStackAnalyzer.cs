/*
 * Recognizes a parser stack that fits this analyzer's head and narrows the analyzer's context to a
 * specific DROP context, chosen from the keyword that opens each drop_object token. Unlike its
 * sibling analyzers, it returns a plain ContextDefinition that carries only the chosen context and
 * the exact-match flag. It returns null when neither check matches.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.HeaderStackAnalyzers
{
	internal class DropObjectListStackAnalyzer : SimpleStackAnalyzer
	{

		internal DropObjectListStackAnalyzer(ParserContext context) : base(context)
		{

		}

		public override DataType ObjectType
		{
			get { return DataType.DropObjectListStackAnalyzer; }
		}

		public override ContextDefinition GetMatchedContext(ParserStack stack, int[] head)
		{
			if (CheckExactContext(stack, head))
			{
				return GetDropContext(stack, head, true);
			}

			if (CheckContext(stack, head))
			{
				return GetDropContext(stack, head, false);
			}

			return null;
		}

		private ContextDefinition GetDropContext(ParserStack stack, int[] head, bool exactMatch)
		{
			// Starts from the analyzer's own context, so a stack without a recognized drop_object
			// keeps it unchanged.
			ParserContext result = Context;

			// Takes its tokens with GetTokensFromStackAtStart rather than GetTokensFromStack, the
			// call the other analyzers use.
			List<Token> tokens = GrammarParserHelper.GetTokensFromStackAtStart(stack, head.Length);

			for (int i = 0; i < tokens.Count; i++)
			{
				// Each drop_object found overwrites result, so the last one in the list decides.
				if (tokens[i].Symbol.Index == 2147)     // drop_object
				{
					// A drop_object that is not a nonterminal, or that is empty after binding, is
					// skipped and leaves result as it was.
					NonterminalToken token = tokens[i] as NonterminalToken;

					if (token == null)
						continue;

					TokenHelper.Bind(token, null, null);

					if (token.Empty)
						continue;

					// The keyword is the leftmost terminal that is not a comment; the switch maps
					// its symbol id to a context.
					int tokenIndex = ((Token)token.LeftmostTerminalNonComment).Symbol.Index;

					switch (tokenIndex)
					{
						case 434:       // DATABASE
							result = ParserContext.DropDatabase;
							break;

						case 547:
							result = ParserContext.DropDefault;
							break;

						case 782:       // FUNCTION
							result = ParserContext.DropFunction;
							break;

						case 1173:      // PROC
						case 1175:      // PROCEDURE
							result = ParserContext.DropProcedure;
							break;

						case 1311:
							result = ParserContext.DropRule;
							break;

						case 1470:      // TABLE
							result = ParserContext.DropTable;
							break;

						case 1576:      // VIEW
							result = ParserContext.DropView;
							break;

						case 65:
							result = ParserContext.DropAggregate;
							break;

						case 1526:      //type
							result = ParserContext.DropType;
							break;

						// Both fulltext forms share the same leading keyword, so the last
						// non-comment token decides between catalog and index. Any other last
						// token leaves result unchanged.
						case 781:       // for both FULLTEXT CATALOG and FULLTEXT INDEX
							switch (token.LastTokenNonComment.Symbol.Index)
							{
								case 267:       // FULLTEXT CATALOG
									result = ParserContext.DropFulltextCatalog;
									break;

								case 850:       // FULLTEXT INDEX
									result = ParserContext.DropFulltextIndex;
									break;
							}
							break;

						case 1610:
							result = ParserContext.DropXmlSchemaCollection;
							break;

						case 1465:
							result = ParserContext.DropSynonym;
							break;

						case 1318:
							result = ParserContext.DropSchema;
							break;

						case 1200:
							result = ParserContext.DropQueue;
							break;

						// Like 781, this leading keyword is shared by two contexts. The last token
						// picks partition function or partition scheme; anything else leaves
						// result unchanged.
						case 1134:
							switch (token.LastTokenNonComment.Symbol.Index)
							{
								case 782:       // PARTITION FUNCTION
									result = ParserContext.DropPartitionFunction;
									break;

								case 1318:      // PARTITION SCHEME
									result = ParserContext.DropPartitionScheme;
									break;
							}
							break;

						case 150:
							result = ParserContext.DropApplicationRole;
							break;

						case 270:
							result = ParserContext.DropCertificate;
							break;

						case 340:
							result = ParserContext.DropContract;
							break;

						case 415:
							result = ParserContext.DropCredential;
							break;

						case 934:
							result = ParserContext.DropLogin;
							break;

						case 987:
							result = ParserContext.DropMessageType;
							break;

						case 1244:      // REMOTE SERVICE BINDING
							result = ParserContext.DropRemoteServiceBinding;
							break;

						case 1291:
							result = ParserContext.DropRole;
							break;

						case 1296:
							result = ParserContext.DropRoute;
							break;

						case 1361:
							result = ParserContext.DropService;
							break;

						case 678:
							result = ParserContext.DropEndpoint;
							break;

						case 947:
							result = ParserContext.DropMasterKey;
							break;

						case 1439:
							result = ParserContext.DropStatistics;
							break;

						case 1347:      // SEQUENCE
							result = ParserContext.DropSequence;
							break;
					}
				}
			}

			// Any leading keyword not listed in the switch falls through and keeps the earlier
			// result.
			return new ContextDefinition(result, exactMatch);
		}
	}
}
