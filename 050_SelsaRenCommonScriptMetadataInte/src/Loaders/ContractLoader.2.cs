/*
 * Turns a CREATE CONTRACT parse tree into a Contract plus one ContractsMessageUsage per listed
 * message type. The role of each parent_name is chosen by the keyword just before it. Message
 * usages are added to the store as soon as the list is met, while the contract itself is added
 * only once its name has been found.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using System.Collections.Generic;
using System.Globalization;
using static SelsaRen.Common.ScriptMetadata.grammar;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
	/// <summary>
	/// Class for processing contract metadata from parsed tree
	/// </summary>
	internal class ContractLoader : ILoader
	{
		readonly MetadataSource source;

		public ContractLoader(MetadataSource source)
		{
			this.source = source;
		}

		public void LoadObject(NonterminalToken root)
		{
			// Roots other than create_contract are ignored.
			if (root.Symbol.Index == (int)symbols.create_contract)
				ParseCreateObject(root);
		}

		private void ParseCreateObject(NonterminalToken root)
		{
			Contract contract = new Contract(source.DataObjectsStore);
			// The id is set before the loop because each message usage copies it.
			contract.Id = GeneratingHelper.GetNextId(SqlTypes.Contract);

			bool isLikelyValid = false;

			for (int i = 0; i < root.Tokens.Length; i++)
			{

				Token currentToken = root.Tokens[i];

				switch (currentToken.Symbol.Index)
				{
					case (int)grammar.symbols.contract_msg__type_list:
						{
							ProcessContractMessageTypeList(contract, currentToken);
							break;
						}
					// contract components
					case (int)grammar.symbols.parent_name:
						// A parent_name after CONTRACT is the contract name, and one after
						// AUTHORIZATION is the owner; in any other place it is skipped.
						Token prev_token = ParsedTreeHelper.GetPreviousToken(currentToken);
						if (prev_token != null && prev_token.IsTerminal)
						{
							switch (prev_token.AsTerminal.Symbol.Index)
							{
								case (int)grammar.symbols.CONTRACT:
									contract.Name = ObjectName.GetObjectName(currentToken).Name;
									isLikelyValid = true;
									break;
								case (int)grammar.symbols.AUTHORIZATION:
									contract.PrincipalName = ObjectName.GetObjectName(currentToken).Name;
									break;
								default:
									break;
							}
						}
						break;
					default:
						break;
				}
			}
			// Without a name after CONTRACT the contract is not stored; usages already added for
			// it stay in the store.
			if (isLikelyValid)
			{
				source.DataObjectsStore.AddDataObject(contract);
			}
		}

		private void ProcessContractMessageTypeList(DataObject contract, Token currentToken)
		{
			var filter = new List<int> { (int)grammar.symbols.parent_name };
			var contractMessageTypeNameTokens = ParsedTreeHelper.FindTokens(currentToken.AsNonterminal, filter, null, filter);

			foreach (Token messageTypeNameToken in contractMessageTypeNameTokens)
				ParseContactMessageTypeParam(messageTypeNameToken, contract);
		}

		private void ParseContactMessageTypeParam(Token parameter, DataObject contract)
		{
			// The sending role is the third token after the message type name. For example, in msg
			// SENT BY INITIATOR the steps are SENT, BY, INITIATOR. If that token is missing or is
			// not a terminal, an error is saved and no usage is made.
			var type = ParsedTreeHelper.GetNextToken(parameter, 3);
			if (type == null || !type.IsTerminal)
			{
				source.DataObjectsStore.SaveError(Properties.Resources.CannotParseObjectParam, "contract message type", parameter);
				return;
			}

			ContractsMessageUsage contractsMessageUsage = new ContractsMessageUsage(source.DataObjectsStore);
			// The usage carries the contract's id, and its Name is that id as invariant text, so
			// id 7 gives "7".
			contractsMessageUsage.Id = contract.Id;
			contractsMessageUsage.Name = string.Format(CultureInfo.InvariantCulture, "{0}", contract.Id);
			contractsMessageUsage.MessageTypeName = ObjectName.GetObjectName(parameter).Name;

			switch (type.AsTerminal.Symbol.Index)
			{
				case (int)symbols.INITIATOR:
					contractsMessageUsage.IsSentByInitiator = true;
					break;
				case (int)symbols.TARGET:
					contractsMessageUsage.IsSentByTarget = true;
					break;
				// ANY sets both flags; an unknown role leaves both false, but the usage is still
				// stored.
				case (int)symbols.ANY:
					contractsMessageUsage.IsSentByInitiator = true;
					contractsMessageUsage.IsSentByTarget = true;
					break;
				default:
					break;
			}

			source.DataObjectsStore.AddDataObject(contractsMessageUsage);
		}
	}
}
