/*
 * Builds one EventNotification data object from a parsed CREATE EVENT NOTIFICATION syntax tree and
 * stores it in the shared DataObjectsStore. LoadObject gets a fresh id, collects the tokens of
 * interest under the root, and routes each one by symbol to a setter that reads neighbouring
 * tokens to fill in name, fan-in flag, event types, service, broker instance or parent scope.
 * Problems with neighbouring tokens are recorded through SaveError but do not stop loading. Only a
 * string token aborts, and then the notification is never added to the store.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class EventNotificationLoader : ILoader
    {
        private readonly MetadataSource m_source;

        public EventNotificationLoader(MetadataSource source)
        {
            m_source = source;
        }

        /// <summary>
        /// Event type objects are added to the store while the tokens are processed, so they are
        /// already stored before the notification, and they stay stored even if a later token
        /// aborts the load.
        /// </summary>
        public void LoadObject(NonterminalToken root)
        {
            EventNotification eventNotification = new EventNotification(m_source.DataObjectsStore);
            eventNotification.Id = GeneratingHelper.GetNextId(SqlTypes.EventNotification);

            if (SetEventNotificationParam(eventNotification, GetTokens(root)))
            {
                m_source.DataObjectsStore.AddDataObject(eventNotification);
            }
        }

        /// <summary>
        /// Each event type shares the notification's Id, which links it to that notification. It is
        /// stored only when its Name comes out non-empty.
        /// </summary>
        private void AddEventType(string name, DataObject eventNotification)
        {
            EventTypesForNotification eventTypesForNotification = new EventTypesForNotification(m_source.DataObjectsStore)
            {
                Id = eventNotification.Id,
                EventDescription = name
            };

            if (!string.IsNullOrEmpty(eventTypesForNotification.Name))
            {
                m_source.DataObjectsStore.AddDataObject(eventTypesForNotification);
            }
        }

        private static List<Token> GetTokens(NonterminalToken root)
        {
            List<int> symbols = new List<int>
            {
                (int)SqlRuleConstants.s_event_notification_name,
                (int)SqlRuleConstants.s_is_fan_in,
                (int)SqlRuleConstants.s_event_notification_event_spec,
                (int)SqlRuleConstants.s_event_notification_service,
                (int)SqlRuleConstants.s_string,
                (int)SqlRuleConstants.s_identifier,
                (int)SqlRuleConstants.SERVER
            };

            return ParsedTreeHelper.FindTokens(root, symbols, null, null);
        }

        /// <summary>
        /// The token after the event spec must be a nonterminal. Each child that is not an
        /// EMPTY_FOR_NOTIFICATION placeholder becomes one event type, using its text. Otherwise an
        /// error is saved and no event types are added.
        /// </summary>
        private void SetEventNAfterForParams(DataObject eventNotification, Token token)
        {
            var next = ParsedTreeHelper.GetNextToken(token);

            if (next?.IsNonterminal != true)
            {
                m_source.DataObjectsStore.SaveError("‘nonterminal’ expected in EventNotification statement.");
            }
            else
            {
                for (int i = 0; i < next.AsNonterminal.Tokens.Length; i++)
                {
                    if (next.AsNonterminal.Tokens[i].Symbol.Index != (int)SqlRuleConstants.EMPTY_FOR_NOTIFICATION)
                    {
                        AddEventType(next.AsNonterminal.Tokens[i].Text, eventNotification);
                    }
                }
            }
        }

        /// <summary>
        /// Called with the service-name token. If nothing follows it, no broker instance is set. If
        /// something follows, it must be the EMPTY_FOR_NOTIFICATION marker, and the token after
        /// that marker holds the quoted broker instance.
        /// </summary>
        private void SetEventNBrokerInstParam(EventNotification eventNotification, Token token)
        {
            var next = ParsedTreeHelper.GetNextToken(token);

            if (next == null)
            {
                return;
            }

            if (next.Symbol.Index != (int)SqlRuleConstants.EMPTY_FOR_NOTIFICATION)
            {
                m_source.DataObjectsStore.SaveError("‘BrokerInstance’ expected in EventNotification statement.");
                return;
            }

            next = ParsedTreeHelper.GetNextToken(next);

            if (next == null)
            {
                m_source.DataObjectsStore.SaveError("‘BrokerInstance’ expected in EventNotification statement.");
            }
            else
            {
                eventNotification.BrokerInstance = StringHelper.ExtractQuoteString(next.Text);
            }
        }

        /// <summary>
        /// Fan-in is accepted only when the token just before the fan-in symbol is WITH. In that
        /// case IsFanIn becomes 1 and is otherwise left untouched.
        /// </summary>
        private void SetEventNFanInParam(EventNotification eventNotification, Token token)
        {
            var prev = ParsedTreeHelper.GetPreviousToken(token);

            if (prev == null || prev.Symbol.Index != (int)SqlRuleConstants.WITH)
            {
                m_source.DataObjectsStore.SaveError("‘with’ expected in EventNotification statement.");
            }
            else
            {
                eventNotification.IsFanIn = 1;
            }
        }

        /// <summary>
        /// The name comes from the token after the name symbol. If ObjectName cannot resolve it,
        /// the name becomes an empty string rather than null.
        /// </summary>
        private void SetEventNNameParam(DataObject eventNotification, Token token)
        {
            var next = ParsedTreeHelper.GetNextToken(token);
            if (next == null)
            {
                m_source.DataObjectsStore.SaveError("‘Name’ expected in EventNotification statement.");
            }
            else
            {
                var n = ObjectName.GetObjectName(next);
                eventNotification.Name = n != null ? n.Name : string.Empty;
            }
        }

        /// <summary>
        /// Stops at the first token whose handler returns false and reports false, so LoadObject
        /// skips storing the notification. An empty token sequence returns true.
        /// </summary>
        private bool SetEventNotificationParam(EventNotification eventNotification, IEnumerable<Token> tokens)
        {
            foreach (var token in tokens)
            {
                var result = SetEventNotificationParam(eventNotification, token);
                if (!result)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Every case except s_string returns true, including handlers that only saved an error,
        /// and any symbol not listed here is ignored.
        /// </summary>
        private bool SetEventNotificationParam(EventNotification eventNotification, Token token)
        {
            switch (token.Symbol.Index)
            {
                case (int)SqlRuleConstants.s_event_notification_name:
                    SetEventNNameParam(eventNotification, token);
                    break;

                case (int)SqlRuleConstants.s_is_fan_in:
                    SetEventNFanInParam(eventNotification, token);
                    break;

                case (int)SqlRuleConstants.s_event_notification_event_spec:
                    SetEventNAfterForParams(eventNotification, token);
                    break;

                case (int)SqlRuleConstants.s_event_notification_service:
                    SetEventNServiceParam(eventNotification, token);
                    break;

                case (int)SqlRuleConstants.s_string:
                    // A string token is the only case that rejects the whole statement.
                    return false;

                case (int)SqlRuleConstants.s_identifier:
                    // ParentClass 0 marks an identifier scope and 1 marks a SERVER scope (set in
                    // SetEventNQueueParam). When both tokens appear, the one handled last decides.
                    eventNotification.ParentClass = 0;
                    break;

                case (int)SqlRuleConstants.SERVER:
                    SetEventNQueueParam(eventNotification, token);
                    break;
            }

            return true;
        }

        private void SetEventNQueueParam(EventNotification eventNotification, Token token)
        {
            // ParentClass is set to 1 before the check below, so it stays 1 even when the parent
            // name is missing.
            eventNotification.ParentClass = 1;
            var next = ParsedTreeHelper.GetNextToken(token);
            if (next == null)
            {
                m_source.DataObjectsStore.SaveError("‘ParentName’ expected in EventNotification statement.");
            }
            else
            {
                eventNotification.ParentName = ObjectName.GetObjectName(next);
            }
        }

        private void SetEventNServiceParam(EventNotification eventNotification, Token token)
        {
            var next = ParsedTreeHelper.GetNextToken(token);
            if (next == null)
            {
                m_source.DataObjectsStore.SaveError("‘ServiceName’ expected in EventNotification statement.");
            }
            else
            {
                // The quote-stripped service name is read first. The broker instance is then
                // looked up relative to this same service-name token.
                eventNotification.ServiceName = StringHelper.ExtractQuoteString(next.Text);
                SetEventNBrokerInstParam(eventNotification, next);
            }
        }
    }
}
