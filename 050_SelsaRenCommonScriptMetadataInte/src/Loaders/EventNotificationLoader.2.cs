using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Properties;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.GrammarParser.Symbols;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    /// <summary>
    /// Loader class for event notification objects extracted from AST node (SelsaRen.Common.GrammarParser.Tokens.NonterminalToken)
    /// </summary>
    internal class EventNotificationLoader : ILoader
    {
        #region Fields

        private readonly MetadataSource source;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates an instance of loader object.
        /// </summary>
        /// <param name="source">Object with reference to loader source</param>
        public EventNotificationLoader(MetadataSource source)
        {
            this.source = source;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads a event notification object in to DataObjectStore
        /// </summary>
        /// <param name="root">AST alement used as source for loader</param>
        public void LoadObject(NonterminalToken root)
        {
            // The Id is assigned before any token is processed because AddEventType copies it into
            // every event type row, which links those rows to this notification.
            EventNotification en = new EventNotification(source.DataObjectsStore);
            en.Id = GeneratingHelper.GetNextId(SqlTypes.EventNotification);

            // The notification is stored only when every token was accepted; a single rejected
            // token drops it, though event types already added for it stay in the store.
            if (SetEventNotificationParam(en,GetTokens(root)))            
                source.DataObjectsStore.AddDataObject(en);
            
        }

        /// <summary>
        /// Gets list of required tokens
        /// </summary>
        /// <param name="root">Parsed root token</param>
        /// <returns>List of tokens</returns>
        private static List<Token> GetTokens(NonterminalToken root)
        {
            // Only tokens with these symbol indexes are returned, and each is handled by the
            // matching case in the per-token SetEventNotificationParam switch; the two lists must
            // be changed together.
            List<int> tokenIndexes = new List<int>();
            tokenIndexes.Add(1062);
            tokenIndexes.Add(716);
            tokenIndexes.Add(754);
            tokenIndexes.Add(1361);
            tokenIndexes.Add(1350);
            tokenIndexes.Add(434);
            tokenIndexes.Add(1200);
            return ParsedTreeHelper.FindTokens(root, tokenIndexes, null, null);
        }

        /// <summary>
        /// Sets the parameters of the event notification
        /// </summary>
        /// <param name="eventNotification">Event notification objects</param>
        /// <param name="tokens">Collection of tokens</param>
        /// <returns>If all tokens are processed returns true otherwise returns false</returns>
        private bool SetEventNotificationParam(EventNotification eventNotification,IEnumerable<Token> tokens)
        {
            
            foreach (Token token in tokens)
            {
                if (!SetEventNotificationParam(eventNotification, token))
                {
                    // Stops at the first rejected token, so tokens after it are never processed
                    // and none of their errors are logged.
                    return false;                    
                }
            }

            return true;
        }

        /// <summary>
        /// Sets the parameters of the event notification
        /// </summary>
        /// <param name="eventNotification">Event notification object</param>
        /// <param name="token">Token represents single part of query</param>
        /// <returns>If task is successfull returns true otherwise returns false</returns>
        private bool SetEventNotificationParam(EventNotification eventNotification, Token token)
        {
            switch (token.Symbol.Index)
            {
                case 1062:
                    SetEventNNameParam(eventNotification, token);
                    break;
                case 716:
                    SetEventNFanInParam(eventNotification, token);
                    break;
                case 754:
                    SetEventNAfterForParams(eventNotification, token);
                    break;
                case 1361:
                    SetEventNServiceParam(eventNotification,token);
                    break;
                // Any token with this index makes the whole statement rejected, so the
                // notification is never added to the store.
                case 1350:
                    return false;
                case 434:
                    // ParentClass is 0 for this token and 1 for the queue token; when both occur,
                    // the one processed last wins.
                    eventNotification.ParentClass=0;
                    break;
                case 1200:
                    SetEventNQueueParam(eventNotification,token);
                    break;
                
            }
            // Symbol indexes with no case fall through here and count as accepted.
            return true;
        }

        /// <summary>
        /// Sets parent className and parent name for event notification
        /// </summary>
        /// <param name="eventNotification">Event notification object</param>
        /// <param name="token">Token represents single part of query</param>
        private void SetEventNQueueParam(EventNotification eventNotification, Token token)
        {
            // ParentClass is set before the null check, so a queue token with no following token
            // still leaves ParentClass at 1 while ParentName stays unset.
            eventNotification.ParentClass = 1;
            Token tempToken = ParsedTreeHelper.GetNextToken(token);
            if (tempToken == null)
            {
                 source.DataObjectsStore.SaveError(Resources.WrongInstructionFormat,"ParentName", "EventNotification");
                 return;
            }
            eventNotification.ParentName = ObjectName.GetObjectName(tempToken);
        }

        /// <summary>
        /// Sets name for event notification
        /// </summary>
        /// <param name="eventNotification">Event notification object</param>
        /// <param name="token">Token represents single part of query</param>
        private void SetEventNNameParam(DataObject eventNotification, Token token)
        {
            Token tempToken = ParsedTreeHelper.GetNextToken(token);
            if (tempToken == null)
            {
                 source.DataObjectsStore.SaveError(Resources.WrongInstructionFormat,"Name", "EventNotification");
                 return;
            }
            ObjectName eventNotificationName = ObjectName.GetObjectName(tempToken);
            // When no object name can be built from the token, the name becomes an empty string
            // rather than null.
            eventNotification.Name = eventNotificationName != null ? eventNotificationName.Name : string.Empty;
        }

        /// <summary>
        /// Sets fann in parameter for event notification
        /// </summary>
        /// <param name="eventNotification">Event notification object</param>
        /// <param name="token">Token represents single part of query</param>
        private void SetEventNFanInParam(EventNotification eventNotification, Token token)
        {
            Token tempToken = ParsedTreeHelper.GetPreviousToken(token);

            // The fan-in option counts only when the token directly before it has symbol index
            // 1594; any other neighbour logs a format error and leaves IsFanIn unchanged.
            if ((tempToken == null) || (tempToken.Symbol.Index !=
                1594))
            {
                source.DataObjectsStore.SaveError(Resources.WrongInstructionFormat,"with", "EventNotification");
                return;
            }
            eventNotification.IsFanIn = 1;   
        }

              
        /// <summary>
        /// Adds event types for event notification
        /// </summary>
        /// <param name="eventNotification">Event notification object</param>
        /// <param name="token">Token represents single part of query</param>        
        private void SetEventNAfterForParams(DataObject eventNotification, Token token)
        {
            Token tempToken = ParsedTreeHelper.GetNextToken(token);
            // The event types must come as a nonterminal list after the keyword; a terminal or
            // missing token is logged as a format error and no event types are added.
            if ((tempToken == null) || (!tempToken.IsNonterminal))
            {
                source.DataObjectsStore.SaveError(Resources.WrongInstructionFormat,
                    "nonterminal",
                    "EventNotification");
                return;
            }
           
            for (int i = 0; i < tempToken.AsNonterminal.Tokens.Length; i++)
            {
                // Child tokens with symbol index 20 are skipped, so only the event type names
                // between them become entries.
                if (tempToken.AsNonterminal.Tokens[i].Symbol.Index != 20)
                    AddEventType(tempToken.AsNonterminal.Tokens[i].Text,eventNotification);
            }

        }

        /// <summary>
        /// Adds new event type object based on event notification and event type name
        /// </summary>
        /// <param name="name">Event type name</param>
        /// <param name="eventNotification">Event notification object</param>
        private void AddEventType(string name, DataObject eventNotification)
        {            
            EventTypesForNotification eventTypeNotification = new EventTypesForNotification(source.DataObjectsStore);
            // The event type reuses the notification Id instead of generating its own, so all
            // event types of one notification share that Id.
            eventTypeNotification.Id = eventNotification.Id;

            eventTypeNotification.EventDescription = name;
            // The check reads Name, not EventDescription, so whether a row is stored depends on
            // what the EventTypesForNotification object itself holds in Name.
            if(!string.IsNullOrEmpty(eventTypeNotification.Name))
                source.DataObjectsStore.AddDataObject(eventTypeNotification);
        }

        /// <summary>
        /// Sets service name for event notification
        /// </summary>
        /// <param name="eventNotification">Event notification object</param>
        /// <param name="token">Token represents single part of query</param>        
        private void SetEventNServiceParam(EventNotification eventNotification, Token token)
        {
            Token tempToken = ParsedTreeHelper.GetNextToken(token);
            if (tempToken == null)
            {
                source.DataObjectsStore.SaveError(Resources.WrongInstructionFormat,
                   "ServiceName",
                   "EventNotification");
                return;                
            }
            eventNotification.ServiceName = StringHelper.ExtractQuoteString(tempToken.Text);
            // Broker instance parsing starts from the service name token, because the optional
            // broker part follows that name.
            SetEventNBrokerInstParam(eventNotification,tempToken);
        }

        /// <summary>
        /// Sets broker instance for event notification
        /// </summary>
        /// <param name="eventNotification">Event notification object</param>
        /// <param name="token">Token represents single part of query</param>        
        private void SetEventNBrokerInstParam(EventNotification eventNotification, Token token)
        {
            Token tempToken = ParsedTreeHelper.GetNextToken(token);
            if (tempToken == null)
            {
                // A missing token after the service name is not an error: the broker instance is
                // optional and stays unset.
                return;
            }
            // Something after the service name must be the symbol with index 20 that introduces
            // the broker instance; anything else is logged as a format error.
            if (tempToken.Symbol.Index != 20)
            {
                source.DataObjectsStore.SaveError(Resources.WrongInstructionFormat,
                   "BrokerInstance",
                   "EventNotification");
                return;  
            }

            tempToken = ParsedTreeHelper.GetNextToken(tempToken);
            // After index 20 a value must follow; a missing value is logged with the same error
            // key as a wrong separator.
            if (tempToken == null)
            {
                source.DataObjectsStore.SaveError(Resources.WrongInstructionFormat,
                   "BrokerInstance",
                   "EventNotification");
                return;  
            }

            eventNotification.BrokerInstance = StringHelper.ExtractQuoteString(tempToken.Text);
        }
        #endregion
    }
}
