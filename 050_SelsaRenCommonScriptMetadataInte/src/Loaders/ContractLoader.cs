/*
 * Reads CREATE CONTRACT statements into a Contract object and one message-usage object per listed
 * message type. ParseCreateObject walks the statement's direct children: object_name tokens are
 * sorted by the terminal just before them, and the message type list is handed to
 * ProcessContractMessageTypeList. That method finds every object_name in the list and calls
 * ParseContactMessageTypeParam, which reads the SENT BY target three tokens later. Message usages
 * go into the store as they are parsed, while the contract itself is added only once its name has
 * been found.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    /// <summary>
    /// Service Broker Contract
    /// https://msdn.microsoft.com/en-us/library/ms181259(v=sql.120).aspx
    /// </summary>
    internal class ContractLoader : ILoader
    {
        private readonly MetadataSource source;
        public ContractLoader(MetadataSource source)
        {
            this.source = source;
        }

        public void LoadObject(NonterminalToken root)
        {
            // Root nodes of any other statement type are ignored without an error.
            if (root.Symbol.Index == (int)Nonterminals.create_contract_statement)
            {
                ParseCreateObject(root);
            }
        }

        private void ParseCreateObject(NonterminalToken root)
        {
            Contract contract = new Contract(source.DataObjectsStore);
            // The id is taken before parsing, so every message usage built later can copy it.
            contract.Id = GeneratingHelper.GetNextId(SqlTypes.Contract);
            bool loadContract = false;
            //[ AUTHORIZATION owner_name ] 
            foreach (Token token in root.Tokens)
            {
                switch (token.Symbol.Index)
                {
                    case (int) Nonterminals.contract_message_type_list:
                        ProcessContractMessageTypeList(contract, token);
                        break;
                    case (int) Nonterminals.object_name:
                        var prevToken = ParsedTreeHelper.GetPreviousToken(token);
                        // The preceding token decides what a name means, so a name without a
                        // terminal before it is skipped.
                        if (prevToken == null || !prevToken.IsTerminal)
                        {
                            continue;
                        }

                        var terminalToken = (TerminalToken)prevToken.AsTerminal;
                        switch (terminalToken.Symbol.Index)
                        {
                            case (int) Terminals.authorization:
                                contract.PrincipalName = ObjectName.GetObjectName(token).Name;
                                break;
                            case (int) Terminals.contract:
                                contract.Name = ObjectName.GetObjectName(token).Name;
                                // Finding the contract's name is the only thing that lets the
                                // contract be stored.
                                loadContract = true;
                                break;
                        }

                        break;
                }
            }

            if (loadContract)
            {
                source.DataObjectsStore.AddDataObject(contract);
            }
        }

        /// <summary>
        /// Process Message type list ( see: https://msdn.microsoft.com/en-us/library/ms181268(v=sql.120).aspx )
        /// </summary>
        /// <param name="contract">object contract</param>
        /// <param name="currentToken">current token</param>
        /// ( { [ { message_type_name | DEFAULT } [ ,...n] ]
        private void ProcessContractMessageTypeList(DataObject contract, Token currentToken)
        {
            var tokens = new List<int>();
            tokens.Add((int)Nonterminals.object_name);
            // The same list is given as both the types to find and the types at which to stop, so
            // nested names inside a matched object_name are not returned separately.
            List<Token> messageTypeParams = ParsedTreeHelper.FindTokens(currentToken.AsNonterminal, tokens, null, tokens);

            foreach (Token parameter in messageTypeParams)
            {
                // Process message_type_name
                ParseContactMessageTypeParam(parameter, contract);
            }
        }

        ///  ( message_type_name | DEFAULT ) SENT BY ( INITIATOR | TARGET | ANY )
        private void ParseContactMessageTypeParam(Token parameter, DataObject contract)
        {
            // ( INITIATOR | TARGET | ANY )
            Token next = parameter.GetNextToken(3); // ( 1 - space, 2 - terminal -"SENT", 3 - space
            // When the expected SENT BY target is missing or is not a terminal, an error is saved
            // and no usage is added for this message type.
            if (next == null || !next.IsTerminal)
            {
                source.DataObjectsStore.SaveError(string.Format("Unexpected token ‘{0}’ encountered when parsing parameter ‘contract message type’.", parameter));
                return;
            }

            ContractsMessageUsage messageUsage = new ContractsMessageUsage(source.DataObjectsStore);
            // Each usage reuses the contract's id, and its Name is that id in invariant-culture
            // digits, so contract id 7 gives Name "7".
            messageUsage.Id = contract.Id;
            messageUsage.Name = string.Format(CultureInfo.InvariantCulture, "{0}", contract.Id);
            messageUsage.MessageTypeName = ObjectName.GetObjectName(parameter).Name;

            switch (next.Symbol.Index)
            {
                case (int) Terminals.initiator:
                    messageUsage.IsSentByInitiator = true;
                    break;
                case (int)Terminals.target:
                    messageUsage.IsSentByTarget = true;
                    break;
                // ANY sets both flags, so it reads as sent by both initiator and target.
                case (int)Terminals.any:
                    messageUsage.IsSentByInitiator = true;
                    messageUsage.IsSentByTarget = true;
                    break;
            }

            source.DataObjectsStore.AddDataObject(messageUsage);
        }
    }
}
