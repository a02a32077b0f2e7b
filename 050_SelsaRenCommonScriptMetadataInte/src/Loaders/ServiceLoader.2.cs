/*
 * Turns CREATE SERVICE and ALTER SERVICE parse trees into Service objects and ServiceContractUsage
 * entries in the source's data-object store. Create builds a new Service and reads its name, owner
 * and queue. It then checks the required parts and adds one contract usage per listed contract.
 * Alter finds the existing Service by name, then applies the queue name and contract ADD/DROP
 * options. Each contract usage carries its Service's Id, which is how the two are tied together in
 * the store.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Generated;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class ServiceLoader : ILoader
    {
        /// <summary>
        /// The source shared by every load call; its DataObjectsStore receives services, usages and
        /// errors.
        /// </summary>
        private readonly MetadataSource source;

        public ServiceLoader(MetadataSource source)
        {
            this.source = source;
        }

        public void LoadObject(NonterminalToken root)
        {
            switch (root.Symbol.Index)
            {
                case (int)AlterSection.altercreateService:
                    LoadAlter(root);
                    break;
                case (int)CreateSection.createService:
                    LoadCreate(root);
                    break;
            }
        }

        /// <summary>
        /// Service ids come from GeneratingHelper's per-type counter for services.
        /// </summary>
        public int GetNextId()
        {
            return GeneratingHelper.GetNextId(SqlTypes.Service);
        }

        private void LoadCreate(NonterminalToken root)
        {
            Service service = new Service(source.DataObjectsStore);
            service.Id = GetNextId();

            // The early returns inside SetCreateServiceParam only skip the later steps, such as
            // the contract list. The service is still added on the next line even after a
            // missing-parameter error.
            SetCreateServiceParam(service, root);

            source.DataObjectsStore.AddDataObject(service);
        }

        private void LoadAlter(NonterminalToken root)
        {
            Service service = null;

            Token serviceNameToken = ParsedTreeHelper.FindToken(root, (int)AlterSection.service_name, false);
            if (serviceNameToken != null)
            {
                ObjectName serviceName = ObjectName.GetObjectName(serviceNameToken);

                // The lookup passes a null schema, so the service is matched by name alone. The
                // schema shown in the error message comes from the parsed name.
                service = source.DataObjectsStore.FindObject(SqlTypes.Service, null, serviceName.Name) as Service;
                if (service == null)
                {
                    source.DataObjectsStore.SaveError(Properties.Resources.IgnoreAlterObjectWithSchema, SqlTypes.Service, serviceName.SchemaName, serviceName.Name);
                    return;
                }
            }

            // This is reached with null only when the tree has no service_name node. It returns
            // without recording an error.
            if (service == null)
            {
                return;
            }

            SetAlterServiceParam(service, root);
        }

        private void SetCreateServiceParam(Service service, NonterminalToken root)
        {
            // These are marker tokens. The value for each sits in the token that follows it.
            List<int> tokensIndex = new List<int>();
            tokensIndex.Add((int)CreateTokenSection.service_name);
            tokensIndex.Add((int)CreateSection.AUTHORIZATION);
            tokensIndex.Add((int)TokenTerminal.QUEUE);

            // For every marker, the following token's text has its comments removed and its quotes
            // extracted; the name and owner are also unquoted as object names.
            foreach (Token serviceParam in ParsedTreeHelper.FindTokens(root, tokensIndex))
            {
                switch (serviceParam.Symbol.Index)
                {
                    case (int)CreateSection.AUTHORIZATION:
                        service.PrincipalName = StringHelper.UnquoteObjectName(StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(ParsedTreeHelper.GetNextToken(serviceParam))));
                        break;
                    case (int)TokenTerminal.QUEUE:
                        // The schema part of the queue's name becomes the service's SchemaName.
                        // The service name itself never sets a schema.
                        ObjectName contracts = new ObjectName(StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(ParsedTreeHelper.GetNextToken(serviceParam))));

                        service.SchemaName = contracts.SchemaName;
                        service.ServiceQueueName = contracts.Name;
                        break;
                    case (int)CreateTokenSection.service_name:
                        Token nameToken = ParsedTreeHelper.GetNextToken(serviceParam);
                        service.Name = StringHelper.UnquoteObjectName(StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(nameToken)));
                        break;
                }
            }

            if (string.IsNullOrEmpty(service.PrincipalName))
            {
                // Without AUTHORIZATION, the owner defaults to the source's current user.
                service.PrincipalName = source.CurrentUser;
            }

            // The name is checked before the queue, so a statement missing both reports only
            // ServiceName.
            if (string.IsNullOrEmpty(service.Name))
            {
                source.DataObjectsStore.SaveError(Properties.Resources.MissingParameter, "ServiceName");
                return;
            }

            if (string.IsNullOrEmpty(service.ServiceQueueName))
            {
                source.DataObjectsStore.SaveError(Properties.Resources.MissingParameter, "QueueName");
                return;
            }

            // With no ADD_CONTRACT node, the service ends up with no contract usages.
            Token adds = ParsedTreeHelper.FindToken(root, (int)CreateTokenSection.ADD_CONTRACT, false);
            if (adds == null)
            {
                return;
            }

            int[] results = {(int)CreateTokenSection.ADD_CONTRACT};

            foreach (Token add in ParsedTreeHelper.FindTokens(adds.AsNonterminal, (int)CreateSection.service_contract_name, results))
            {
                List<TerminalToken> contractNames = GetNonCommentObjects(add.AsNonterminal);

                // Each contract node must come down to exactly one non-comment terminal. The first
                // one that does not stops the loop; usages already added stay, and later contracts
                // are skipped.
                if (contractNames.Count != 1)
                {
                    return;
                }

                AddUsage(service, new ObjectName(contractNames[0].Text).Name);
            }
        }

        /// <summary>
        /// Returns every non-comment terminal under root, in the order FindAllTerminals gives them.
        /// </summary>
        private static List<TerminalToken> GetNonCommentObjects(NonterminalToken root)
        {
            List<TerminalToken> terminals = ParsedTreeHelper.FindAllTerminals(root);

            List<TerminalToken> result = new List<TerminalToken>();

            foreach (TerminalToken terminal in terminals)
            {
                if (!terminal.IsComment)
                {
                    result.Add(terminal);
                }
            }

            return result;
        }

        private void SetAlterServiceParam(Service service, NonterminalToken root)
        {
            // The schema part of the object_name text goes to the service's SchemaName, and the
            // name part goes to ServiceQueueName.
            Token serviceName = ParsedTreeHelper.FindToken(root, (int)AlterSection.object_name, false);
            if (serviceName != null)
            {
                ObjectName name = new ObjectName(StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(serviceName)));

                service.SchemaName = name.SchemaName;
                service.ServiceQueueName = name.Name;
            }

            int[] results = {(int)AlterSection.ADD_DROP_SERVICE_CONTRACT};

            foreach (Token option in ParsedTreeHelper.FindTokens(root, (int)AlterSection.service_contracts_option, results))
            {
                // DROP is looked for before ADD. An option with neither records an error and ends
                // the whole loop, while earlier options stay applied.
                Token value = ParsedTreeHelper.FindToken(option.AsNonterminal, (int)TokenTerminal.DROP, false);
                if (value == null)
                {
                    value = ParsedTreeHelper.FindToken(option.AsNonterminal, (int)TokenTerminal.ADD, false);

                    if (value == null)
                    {
                        source.DataObjectsStore.SaveError(Properties.Resources.MissingParameter, "DROP|ADD");
                        return;
                    }
                }

                Token contractName = ParsedTreeHelper.FindToken(option.AsNonterminal, (int)AlterSection.service_contract_name, false);
                if (contractName == null)
                {
                    source.DataObjectsStore.SaveError(Properties.Resources.MissingParameter, "contract_name");
                    return;
                }

                switch (value.Symbol.Index)
                {
                    case (int)TokenTerminal.ADD:
                        // Here the contract name is only quote-extracted, whereas the create path
                        // takes the Name part of an ObjectName.
                        AddUsage(service, StringHelper.ExtractQuoteString(contractName.Text));
                        break;
                    case (int)TokenTerminal.DROP:
                        DropUsage(StringHelper.ExtractQuoteString(contractName.Text));
                        break;
                }
            }
        }

        private void AddUsage(DataObject service, string name)
        {
            ServiceContractUsage contractUsage = new ServiceContractUsage(source.DataObjectsStore);
            // The usage reuses the service's Id instead of drawing a new one. Name and
            // ContractName both hold the contract name.
            contractUsage.Id = service.Id;
            contractUsage.Name = name;
            contractUsage.ContractName = name;

            source.DataObjectsStore.AddDataObject(contractUsage);
        }

        private void DropUsage(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            // The usage is found by its type and name alone, without looking at any service Id.
            source.DataObjectsStore.RemoveDataObject(source.DataObjectsStore.FindObject(SqlTypes.ServiceContractsUsage, name));
        }
    }
}
