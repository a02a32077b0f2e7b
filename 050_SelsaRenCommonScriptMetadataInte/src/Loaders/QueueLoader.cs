/*
 * Builds Queue metadata from CREATE QUEUE trees and looks up stored queues for ALTER QUEUE. A
 * create walks the statement's direct children: the name part right after the QUEUE keyword names
 * the queue, then the WITH option list and the ON filegroup part fill its settings. The queue is
 * added to the store only when a name was found. Options are read by locating keyword tokens and
 * taking the value a fixed number of tokens further on, with ACTIVATION handing its parenthesised
 * list to a second keyword pass. A missing value token or an unexpected value is recorded through
 * the store's SaveError, naming the keyword token.
 */
using System.Collections.Generic;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    class QueueLoader : ILoader
    {
        private readonly MetadataSource source;

        public QueueLoader(MetadataSource source)
        {
            this.source = source;
        }

        /// <summary>
        /// Any other root kind is ignored without error.
        /// </summary>
        public void LoadObject(NonterminalToken root)
        {
            switch (root.Symbol.Index)
            {
                case GrammarRuleIndex.ALTER_QUEUE:
                    ParseAlterObject(root);
                    break;
                case GrammarRuleIndex.CREATE_QUEUE:
                    ParseCreateObject(root);
                    break;
            }
        }

        /// <summary>
        /// Only direct children of the root are examined. An option part met before the name causes
        /// an early return with nothing stored, so the name must come first among the children.
        /// </summary>
        private void ParseCreateObject(NonterminalToken root)
        {
            Queue queue = new Queue(source.DataObjectsStore);
            // The Id is drawn from GeneratingHelper for the queue type before any token is read.
            queue.Id = GeneratingHelper.GetNextId(SqlTypes.Queue);
            bool isQueueNameSet = false;

            for (int i = 0; i < root.Tokens.Length; i++)
            {
                Token token = root.Tokens[i];

                //Queue name
                switch (token.Symbol.Index)
                {
                    case GrammarRuleIndex.COMPOSITE_PROCEDURE_NAME_COMPOSITE:
                        // A procedure-name part counts as the queue name only when the token just
                        // before it is the terminal QUEUE keyword; other name parts at this level
                        // are passed over.
                        Token previousToken = ParsedTreeHelper.GetPreviousToken(token);
                        if (previousToken != null && previousToken.IsTerminal && previousToken.AsTerminal.Symbol.Index == GrammarRuleIndex.k_QUEUE)
                        {
                            ObjectName nameInfo = ObjectName.GetObjectName(token);

                            // A name part that yields no ObjectName ends parsing without storing
                            // the queue or saving an error.
                            if (nameInfo == null)
                                return;

                            queue.Name = nameInfo.Name;
                            queue.SchemaName = nameInfo.SchemaName;
                            isQueueNameSet = true;
                        }
                        break;

                    case GrammarRuleIndex.QUEUE_VALUE_WITH_OPTIONLIST:
                        if (!isQueueNameSet)
                            return;
                        ProcessQueueWithOptionList(token, queue);
                        break;

                    case GrammarRuleIndex.COMPOSITE_FILEGROUP_COMPOSITE:
                        if (!isQueueNameSet)
                            return;
                        ProcessQueueOnOption(token, queue);
                        break;
                }
            }

            // If the loop ends without a name, nothing is stored and no error is saved.
            if (isQueueNameSet)
                source.DataObjectsStore.AddDataObject(queue);
        }

        /// <summary>
        /// Finds the STATUS, RETENTION, ACTIVATION and POISON_MESSAGE_HANDLING keywords under the
        /// WITH list, with the same four passed as the stop list in FindTokens' last argument.
        /// </summary>
        private void ProcessQueueWithOptionList(Token listToken, Queue queue)
        {
            List<int> subtreeTokens = new List<int>();
            subtreeTokens.Add(GrammarRuleIndex.k_STATUS);
            subtreeTokens.Add(GrammarRuleIndex.k_RETENTION);
            subtreeTokens.Add(GrammarRuleIndex.k_ACTIVATION);
            subtreeTokens.Add(GrammarRuleIndex.k_POISON_MESSAGE_HANDLING);
            List<int> stopTokens = new List<int>();
            stopTokens.Add(GrammarRuleIndex.k_STATUS);
            stopTokens.Add(GrammarRuleIndex.k_RETENTION);
            stopTokens.Add(GrammarRuleIndex.k_ACTIVATION);
            stopTokens.Add(GrammarRuleIndex.k_POISON_MESSAGE_HANDLING);

            List<Token> tokens = ParsedTreeHelper.FindTokens(listToken.AsNonterminal, subtreeTokens, null, stopTokens);
            bool receiveEnqueueOptionIsSet = false;
            // A STATUS right after '(' is skipped, such as the first option inside ACTIVATION
            // (...), which the activation pass reads instead. Of the remaining STATUS tokens only
            // the first is applied, so with 'STATUS = OFF' followed later by another STATUS the
            // queue keeps OFF. Each other keyword is applied every time it is found.
            foreach (Token token in tokens)
                if (token.Symbol.Index != GrammarRuleIndex.k_STATUS || token.AsTerminal.PreviousTerminalNonComment == null || token.AsTerminal.PreviousTerminalNonComment.Symbol.Index != GrammarRuleIndex.LPAREN)
                {
                    if (token.Symbol.Index != GrammarRuleIndex.k_STATUS)
                        ProcessQueueWithOption(token, queue);
                    else if (!receiveEnqueueOptionIsSet)
                    {
                        ProcessQueueWithOption(token, queue);
                        receiveEnqueueOptionIsSet = true;
                    }
                }
        }

        private void ProcessQueueWithOption(Token parameterToken, Queue queue)
        {
            // The value sits two tokens after most keywords, as in RETENTION, =, OFF, but four
            // after POISON_MESSAGE_HANDLING, as in POISON_MESSAGE_HANDLING, (, STATUS, =, ON. The
            // poison value token is only checked for null, because that value is read another way
            // below.
            Token valueToken = parameterToken.Symbol.Index == GrammarRuleIndex.k_POISON_MESSAGE_HANDLING
                ? ParsedTreeHelper.GetNextToken(parameterToken, 4)
                : ParsedTreeHelper.GetNextToken(parameterToken, 2);

            // A missing value saves an error and leaves the queue unchanged.
            if (valueToken == null)
                source.DataObjectsStore.SaveError(string.Format("Unexpected token ‘{0}’ encountered when parsing parameter ‘queue’.", parameterToken));
            else
            {
                switch (parameterToken.Symbol.Index)
                {
                    case GrammarRuleIndex.k_ACTIVATION:
                        switch (valueToken.Symbol.Index)
                        {
                            // ACTIVATION (DROP) resets every activation field: zero readers, an
                            // empty procedure name, principal id 0, an empty principal name and
                            // activation disabled.
                            case GrammarRuleIndex.k_DROP:
                                queue.MaxReaders = 0;
                                queue.ActivationProcedure = new ObjectName(string.Empty);
                                queue.ExecuteAsPrincipalId = 0;
                                queue.ExecuteAsPrincipalName = string.Empty;
                                queue.IsActivationEnabled = false;
                                break;

                            // A parenthesised activation list is parsed key by key by the
                            // activation helpers below.
                            case GrammarRuleIndex.COMPOSITE_QUEUE_ACTION_ON:
                                ProcessQueueWithActivationOptionList(valueToken, queue);
                                break;

                            default:
                                source.DataObjectsStore.SaveError(string.Format("Unexpected token ‘{0}’ encountered when parsing parameter ‘queue’."
                                    , parameterToken));
                                break;
                        }

                        break;

                    case GrammarRuleIndex.k_POISON_MESSAGE_HANDLING:
                        // The ON/OFF value is searched for among the keyword's parent's direct
                        // children rather than by position; if it is absent, the flag is left as
                        // it was.
                        Token optionToken = parameterToken.Parent.FindTokenNonRecursive(new int[] { GrammarRuleIndex.COMPOSITE_ON_OFF_OPTION });
                        if (optionToken != null)
                            queue.IsPoisonMessageHandlingEnabled = ParsedTreeHelper.GetValueFromOnOff(optionToken.AsNonterminal);
                        break;

                    case GrammarRuleIndex.k_RETENTION:
                        queue.IsRetentionEnabled = ParsedTreeHelper.GetValueFromOnOff(valueToken.AsNonterminal);
                        break;

                    // One STATUS value sets both the receive flag and the enqueue flag.
                    case GrammarRuleIndex.k_STATUS:
                        queue.IsReceiveEnabled = ParsedTreeHelper.GetValueFromOnOff(valueToken.AsNonterminal);
                        queue.IsEnqueueEnabled = ParsedTreeHelper.GetValueFromOnOff(valueToken.AsNonterminal);
                        break;
                }
            }
        }

        /// <summary>
        /// Same keyword search as the WITH list, limited to the four activation settings, each
        /// applied in the order found.
        /// </summary>
        private void ProcessQueueWithActivationOptionList(Token listToken, Queue queue)
        {
            List<int> subtreeTokens = new List<int>();
            subtreeTokens.Add(GrammarRuleIndex.k_STATUS);
            subtreeTokens.Add(GrammarRuleIndex.k_PROCEDURE_NAME);
            subtreeTokens.Add(GrammarRuleIndex.k_MAX_QUEUE_READERS);
            subtreeTokens.Add(GrammarRuleIndex.k_EXECUTE);
            List<int> stopTokens = new List<int>();
            stopTokens.Add(GrammarRuleIndex.k_STATUS);
            stopTokens.Add(GrammarRuleIndex.k_PROCEDURE_NAME);
            stopTokens.Add(GrammarRuleIndex.k_MAX_QUEUE_READERS);
            stopTokens.Add(GrammarRuleIndex.k_EXECUTE);

            List<Token> tokens = ParsedTreeHelper.FindTokens(listToken.AsNonterminal, subtreeTokens, null, stopTokens);
            foreach (Token token in tokens)
                ProcessQueueWithActivationOption(token, queue);
        }

        private void ProcessQueueWithActivationOption(Token parameterToken, Queue queue)
        {
            // Every activation value is two tokens on, so 'MAX_QUEUE_READERS = 5' yields the token
            // 5 and 'EXECUTE AS SELF' yields SELF.
            Token valueToken = ParsedTreeHelper.GetNextToken(parameterToken, 2);
            if (valueToken == null)
                source.DataObjectsStore.SaveError(string.Format("Unexpected token ‘{0}’ encountered when parsing parameter ‘queue’.", parameterToken));
            else
            {
                switch (parameterToken.Symbol.Index)
                {
                    case GrammarRuleIndex.k_PROCEDURE_NAME:
                        queue.ActivationProcedure = ObjectName.GetObjectName(valueToken.AsNonterminal);
                        break;

                    case GrammarRuleIndex.k_MAX_QUEUE_READERS:
                        // int.Parse throws on text that is not a valid Int32 instead of saving an
                        // error.
                        queue.MaxReaders = int.Parse(valueToken.Text);
                        break;

                    case GrammarRuleIndex.k_EXECUTE:
                        switch (valueToken.Symbol.Index)
                        {
                            case GrammarRuleIndex.STRING:
                                queue.ExecuteAsPrincipalName = StringHelper.ExtractQuoteString(valueToken.Text);
                                break;

                            // OWNER sets only the principal id, to -2, and leaves
                            // ExecuteAsPrincipalName as it was; a quoted name or SELF sets only
                            // the name and leaves the id as it was.
                            case GrammarRuleIndex.k_OWNER:
                                queue.ExecuteAsPrincipalId = -2;
                                break;

                            case GrammarRuleIndex.k_SELF:
                                queue.ExecuteAsPrincipalName = source.CurrentUser;
                                break;

                            default:
                                source.DataObjectsStore.SaveError(string.Format("Unexpected token ‘{0}’ encountered when parsing parameter ‘queue’.", parameterToken));
                                break;
                        }

                        break;

                    case GrammarRuleIndex.k_STATUS:
                        // Inside ACTIVATION, STATUS sets only IsActivationEnabled, unlike the
                        // queue-level STATUS.
                        queue.IsActivationEnabled = ParsedTreeHelper.GetValueFromOnOff(valueToken.AsNonterminal);
                        break;
                }
            }
        }

        private void ProcessQueueOnOption(Token currentToken, Queue queue)
        {
            // Only the Name of the filegroup identifier is kept; any schema part ObjectName
            // reports is dropped.
            Token fileGroupTokenName = ParsedTreeHelper.FindToken(currentToken.AsNonterminal, GrammarRuleIndex.COMPOSITE_DBOBJECT_ID, false);
            if (fileGroupTokenName == null)
                source.DataObjectsStore.SaveError(string.Format("Unexpected token ‘{0}’ encountered when parsing parameter ‘queue’.", currentToken));
            else
            {
                ObjectName nameInfo = ObjectName.GetObjectName(fileGroupTokenName.AsNonterminal);
                queue.DataSpaceName = nameInfo.Name;
            }
        }

        /// <summary>
        /// Finds the stored queue by name alone through FindObject, with no schema, and an unknown
        /// name saves an error and stops. Option lists are applied to the queue found so far, so
        /// they depend on the name part preceding them among the root's children.
        /// </summary>
        private void ParseAlterObject(NonterminalToken root)
        {
            Queue queue = null;
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                Token token = root.Tokens[i];
                switch (token.Symbol.Index)
                {
                    case GrammarRuleIndex.ALTER_QUEUE_VALUE_WITH_OPTIONLIST:
                        ProcessQueueWithOptionList(token, queue);
                        break;

                    case GrammarRuleIndex.COMPOSITE_PROCEDURE_NAME_COMPOSITE:
                        Token previousToken = ParsedTreeHelper.GetPreviousToken(token);
                        if (previousToken != null && previousToken.IsTerminal && previousToken.AsTerminal.Symbol.Index == GrammarRuleIndex.k_QUEUE)
                        {
                            string queueName = ObjectName.GetObjectName(token).Name;
                            queue = source.DataObjectsStore.FindObject(SqlTypes.Queue, queueName) as Queue;
                            if (queue == null)
                            {
                                source.DataObjectsStore.SaveError(string.Format("Unexpected token ‘{0}’ encountered when parsing parameter ‘queue’.", token));
                                return;
                            }
                        }
                        break;
                }
            }
        }
    }
}
