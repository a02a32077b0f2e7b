/*
 * Turns parsed CREATE SERVICE and ALTER SERVICE statements into Service objects and
 * service-contract usage entries in the metadata source's shared data object store. LoadObject
 * picks the path from the root symbol. The create path builds a new Service with a generated id,
 * reads its name, owner and queue, and adds one usage per listed contract. The alter path looks up
 * an existing Service by name, then applies a queue change and any ADD or DROP contract clauses.
 * Problems are recorded through the store's SaveError instead of being thrown, and each usage
 * carries the id of its service.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    /// <summary>
    /// Loader for service statements; every object it creates or changes lives in
    /// source.DataObjectsStore.
    /// </summary>
    internal class ServiceLoader : ILoader
    {
        #region Fields

        private readonly MetadataSource source;

        #endregion Fields

        public ServiceLoader(MetadataSource source)
        {
            this.source = source;
        }

        #region Methods

        /// <summary>
        /// Root symbols other than Alter_Service and Create_Service are ignored without an error.
        /// </summary>
        public void LoadObject(NonterminalToken root)
        {
            switch (((Token)root).Symbol.Index)
            {
                case (int)SelsaRen.Common.GrammarParser.SqlSymbol.Alter_Service:
                    LoadAlter(root);
                    break;
                case (int)SelsaRen.Common.GrammarParser.SqlSymbol.Create_Service:
                    LoadCreate(root);
                    break;
            }
        }

        public int GetNextId()
        {
            return GeneratingHelper.GetNextId(SqlTypes.Service);
        }

        /// <summary>
        /// Usages for the contracts are added inside SetCreateServiceParam, so they reach the store
        /// before the service itself. The service is added even when a missing name or queue was
        /// reported, because those returns only leave SetCreateServiceParam.
        /// </summary>
        private void LoadCreate(NonterminalToken root)
        {
            Service service = new Service(source.DataObjectsStore) { Id = GetNextId() };

            SetCreateServiceParam(service, root);
            source.DataObjectsStore.AddDataObject(service);
        }

        private void LoadAlter(NonterminalToken root)
        {
            Service service = null;
            // The object being altered is located through its Service_name token;
            // if none is found the statement is dropped without an error.
            Token objectToken = ParsedTreeHelper.FindToken(root, (int) SelsaRen.Common.GrammarParser.SqlSymbol.Service_name, false);

            if (objectToken != null)
            {
                // The name comes from the token after Service_name. The lookup passes a null
                // schema, so only the name part is used to find the service.
                ObjectName name = ObjectName.GetObjectName(ParsedTreeHelper.GetNextToken(objectToken));

                service = source.DataObjectsStore.FindObject(SqlTypes.Service, null, name.Name) as Service;
                if (service == null)
                {
                    source.DataObjectsStore.SaveError(
                        string.Format("Alter operation ignored for the object ({0}) ‘{1}.{2}’", SqlTypes.Service,
                            name.SchemaName, name.Name));
                    return;
                }
            }

            // Reached when the statement had no Service_name token at all.
            if (service == null)
            {
                return;
            }

            SetAlterServiceParam(service, root);
        }

        /// <summary>
        /// Fills in name, owner and queue from their marker tokens, reading the value from the
        /// token that follows each marker, then adds usages for the ON CONTRACT list.
        /// </summary>
        private void SetCreateServiceParam(Service service, NonterminalToken root)
        {
            List<int> targetTokenTypes = new List<int>();
            targetTokenTypes.Add((int)SelsaRen.Common.GrammarParser.SqlSymbol.Service_name);
            targetTokenTypes.Add((int)SelsaRen.Common.GrammarParser.SqlSymbol.Owner);
            targetTokenTypes.Add((int)SelsaRen.Common.GrammarParser.SqlSymbol.Queue_obj);
            List<Token> tokens = ParsedTreeHelper.FindTokens(root, targetTokenTypes);
            foreach (Token t in tokens)
            {
                switch (t.Symbol.Index)
                {
                    case (int)SelsaRen.Common.GrammarParser.SqlSymbol.Queue_obj:
                        Token queueObj = ParsedTreeHelper.GetNextToken(t);
                        // A schema-qualified queue such as s.q sets the service schema to s and
                        // the queue name to q.
                        ObjectName objName = new ObjectName(StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(queueObj)));
                        service.SchemaName = objName.SchemaName;
                        service.ServiceQueueName = objName.Name;
                        break;
                    case (int)SelsaRen.Common.GrammarParser.SqlSymbol.Owner:
                        Token owner = ParsedTreeHelper.GetNextToken(t);
                        service.PrincipalName = StringHelper.UnquoteObjectName(StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(owner)));
                        break;
                    case (int)SelsaRen.Common.GrammarParser.SqlSymbol.Service_name:
                        Token name = ParsedTreeHelper.GetNextToken(t);
                        service.Name = StringHelper.UnquoteObjectName(StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(name)));
                        break;
                }
            }

            // With no AUTHORIZATION owner, the service is owned by the source's current user.
            if (string.IsNullOrEmpty(service.PrincipalName))
                service.PrincipalName = source.CurrentUser;

            if (string.IsNullOrEmpty(service.Name))
            {
                source.DataObjectsStore.SaveError("Parameter ServiceName is missing");
                return;
            }

            if (string.IsNullOrEmpty(service.ServiceQueueName))
            {
                source.DataObjectsStore.SaveError("Parameter QueueName is missing");
                return;
            }

            // The contract list is optional; without it the service gets no usages.
            Token onContractToken = ParsedTreeHelper.FindToken(root, (int)SelsaRen.Common.GrammarParser.SqlSymbol.On_contract, false);
            if (onContractToken == null)
                return;

            var nonElementsContractTokens = new []{ (int)SelsaRen.Common.GrammarParser.SqlSymbol.On_contract };

            var contractNameTokens = ParsedTreeHelper.FindTokens(onContractToken.AsNonterminal, (int)SelsaRen.Common.GrammarParser.SqlSymbol.Contract_name, nonElementsContractTokens);
            foreach (var token in contractNameTokens)
            {
                List<TerminalToken> objects = GetNonCommentObjects(token.AsNonterminal);

                // Each contract name must reduce to exactly one non-comment terminal. Otherwise
                // the method returns and later contracts in the list are not read. For example, ON
                // CONTRACT a, b gives two usages, a and b.
                if (objects.Count != 1)
                    return;

                // Only the Name part of the parsed ObjectName is kept as the contract name.
                AddUsage(service, new ObjectName(((Token)objects[0]).Text).Name);
            }
        }

        /// <summary>
        /// Collects the terminals under root in the order FindAllTerminals returns them, leaving
        /// out comment tokens.
        /// </summary>
        private static List<TerminalToken> GetNonCommentObjects(NonterminalToken root)
        {
            var tokens = ParsedTreeHelper.FindAllTerminals(root);
            List<TerminalToken> objects = new List<TerminalToken>();

            foreach (var changeObject in tokens)
            {
                if (!((Token)changeObject).IsComment)
                    objects.Add(changeObject);
            }

            return objects;
        }

        /// <summary>
        /// A Name token moves the service to a new schema and queue. Each Contract clause then adds
        /// or drops one usage. A clause that lacks ADD/DROP or a contract name records an error and
        /// stops processing the clauses after it.
        /// </summary>
        private void SetAlterServiceParam(Service service, NonterminalToken root)
        {
            Token objectNameToken = ParsedTreeHelper.FindToken(root, (int)SelsaRen.Common.GrammarParser.SqlSymbol.Name, false);
            if (objectNameToken != null)
            {
                ObjectName obj = new ObjectName(StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(objectNameToken)));
                service.SchemaName = obj.SchemaName;
                service.ServiceQueueName = obj.Name;
            }
            var nonElementsContractTokens = new [] { (int)SelsaRen.Common.GrammarParser.SqlSymbol.Contract_list  };
            List<Token> contractTokens = ParsedTreeHelper.FindTokens(root, (int)SelsaRen.Common.GrammarParser.SqlSymbol.Contract, nonElementsContractTokens);
            foreach (Token t in contractTokens)
            {
                Token addOrDropToken;
                Token contractNameToken;

                // DROP is searched before ADD, so a clause holding both symbols is treated as a
                // drop.
                addOrDropToken = ParsedTreeHelper.FindToken(t.AsNonterminal, (int)SelsaRen.Common.GrammarParser.SqlSymbol.DROP, false);
                if (addOrDropToken == null)
                {
                    addOrDropToken = ParsedTreeHelper.FindToken(t.AsNonterminal, (int)SelsaRen.Common.GrammarParser.SqlSymbol.ADD, false);
                    if (addOrDropToken == null)
                    {
                        source.DataObjectsStore.SaveError("Parameter DROP|ADD is missing");
                        return;
                    }
                }

                contractNameToken = ParsedTreeHelper.FindToken(t.AsNonterminal, (int)SelsaRen.Common.GrammarParser.SqlSymbol.Contract_name, false);
                if (contractNameToken == null)
                {
                    source.DataObjectsStore.SaveError("Parameter contract_name is missing");
                    return;
                }

                switch (addOrDropToken.Symbol.Index)
                {
                    case (int)SelsaRen.Common.GrammarParser.SqlSymbol.ADD:
                        // The added contract name is the quote-extracted token text, without the
                        // ObjectName parsing used on create.
                        AddUsage(service, StringHelper.ExtractQuoteString(contractNameToken.Text));
                        break;
                    case (int)SelsaRen.Common.GrammarParser.SqlSymbol.DROP:
                        DropUsage(StringHelper.ExtractQuoteString(contractNameToken.Text));
                        break;
                }
            }
        }

        /// <summary>
        /// The usage takes the service's Id, which links it to its owner. Both Name and
        /// ContractName hold the contract name.
        /// </summary>
        private void AddUsage(DataObject service, string name)
        {
            var usage = new ServiceContractUsage(source.DataObjectsStore)
            {
                Id = service.Id,
                Name = name,
                ContractName = name
            };

            source.DataObjectsStore.AddDataObject(usage);
        }

        /// <summary>
        /// Empty names are ignored. The lookup goes by usage type and contract name only, not by
        /// service.
        /// </summary>
        private void DropUsage(string name)
        {
            if (string.IsNullOrEmpty(name))
                return;

            DataObject usage = source.DataObjectsStore.FindObject(SqlTypes.ServiceContractsUsage, name);
            source.DataObjectsStore.RemoveDataObject(usage);
        }
        #endregion Methods
    }
}
