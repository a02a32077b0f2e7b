/*
 * Builds queue objects from CREATE QUEUE trees and locates existing queues for ALTER QUEUE trees.
 * The create path walks the root's direct children. It takes the name that follows the QUEUE
 * keyword, then applies the WITH option list and the ON filegroup option. The queue is added to
 * the store only if a name was read. WITH and ACTIVATION options are found by keyword through
 * FindTokens, and each value is reached by stepping a fixed number of tokens past its keyword.
 * Parse failures are recorded with SaveError and do not stop later options.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Properties;
using Queue = SelsaRen.Common.ScriptMetadata.Internal.Objects.Queue;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
	/// <summary>
	/// Load queue into current metadata
	/// </summary>
	internal class QueueLoader : ILoader
	{
		/// <summary>
		/// Metadata source on that we are working
		/// </summary>
		private readonly MetadataSource source;

		/// <inheritdoc />
		public QueueLoader(MetadataSource source)
		{
			this.source = source;
		}

		/// <inheritdoc />
		public void LoadObject(NonterminalToken root)
		{
			switch (root.Symbol.Index)
			{
				case (int)SqlTerminalType.ALTER_QUEUE_STATEMENT:
					{
						ParseAlterObject(root);
						break;
					}
				case (int)SqlTerminalType.CREATE_QUEUE_STATEMENT:
					{
						ParseCreateObject(root);
						break;
					}
			}
		}

		/// <summary>
		/// Parse creation object
		/// </summary>
		/// <param name="root">Token that represent object</param>
		private void ParseCreateObject(NonterminalToken root)
		{
			var queue = new Queue(source.DataObjectsStore);
			// The Id is drawn before the name is known, so statements that fail to parse still
			// request one.
			queue.Id = GeneratingHelper.GetNextId(SqlTypes.Queue);

			var isQueueParsed = false;

			for (int i = 0; i < root.Tokens.Length; i++)
			{
				Token currentToken = root.Tokens[i];
				int tokenId = currentToken.Symbol.Index;

				switch (tokenId)
				{
					case (int)SqlNonTerminalType.OBJECT_NAME:
						{
							Token via = ParsedTreeHelper.GetPreviousToken(currentToken);
							// An object name counts as the queue name only when the QUEUE keyword
							// directly precedes it. Other names, such as an activation procedure,
							// are skipped here.
							if (via == null || !via.IsTerminal || via.AsTerminal.Symbol.Index != (int)SqlTerminalType.QUEUE)
							{
								// Inside the switch, continue moves on to the next child token, so
								// a skipped name has the same effect as break.
								continue;
							}

							ObjectName objectName = ObjectName.GetObjectName(currentToken);
							if (objectName == null)
							{
								// An unreadable name abandons the whole statement; nothing is
								// added and no error is saved.
								return;
							}

							queue.Name = objectName.Name;
							queue.SchemaName = objectName.SchemaName;
							isQueueParsed = true;
							break;
						}
					case (int)SqlNonTerminalType.WITH_QUEUE_OPTION_LIST:
						{
							// The name must come before the option lists. An option list met first
							// ends the method without adding the queue.
							if (!isQueueParsed)
							{
								return;
							}
							ProcessQueueWithOptionList(currentToken, queue);
							break;
						}
					case (int)SqlNonTerminalType.ON_QUEUE_OPTION:
						{
							if (!isQueueParsed)
							{
								return;
							}
							ProcessQueueOnOption(currentToken, queue);
							break;
						}
				}
			}

			if (isQueueParsed)
			{
				source.DataObjectsStore.AddDataObject(queue);
			}
		}

		/// <summary>
		/// Parse queue WITH option list statement
		/// </summary>
		/// <param name="listToken">List token</param>
		/// <param name="queue">Queue related</param>
		private void ProcessQueueWithOptionList(Token listToken, Queue queue)
		{
			var filter = new List<int>(
				new int[] { (int)SqlTerminalType.STATUS, (int)SqlTerminalType.RETENTION, (int)SqlTerminalType.ACTIVATION, (int)SqlTerminalType.POISON_MESSAGE_HANDLING });

			// The same keyword list is given twice to FindTokens, so only tokens matching those
			// keywords are returned.
			List<Token> parameterTokens = ParsedTreeHelper.FindTokens(listToken.AsNonterminal, filter, null, filter);
			bool isStatusProcessed =false;
			foreach (var parameter in parameterTokens)
			{
				if (parameter.Symbol.Index == (int)SqlTerminalType.STATUS)
				{
					// A STATUS right after "(" belongs to the ACTIVATION block, whose own filter
					// also picks up STATUS, so it is skipped here. Of the remaining STATUS
					// keywords, only the first is applied.
					if (parameter.AsTerminal.PreviousTerminalNonComment != null && parameter.AsTerminal.PreviousTerminalNonComment.Symbol.Index == (int)SqlTerminalType.LPARAN)
					{
						continue;
					}
					if (!isStatusProcessed)
					{
						ProcessQueueWithOption(parameter, queue);
						isStatusProcessed = true;
					}
				}
				else
				{
					ProcessQueueWithOption(parameter, queue);
				}
			}
		}

		/// <summary>
		/// Process separate WITH option
		/// </summary>
		/// <param name="parameterToken">Parameter to token</param>
		/// <param name="queue">Queue related</param>
		private void ProcessQueueWithOption(Token parameterToken, Queue queue)
		{
			// Values normally sit two tokens after the keyword, as in "RETENTION = ON". Poison
			// handling is deeper: in "POISON_MESSAGE_HANDLING ( STATUS = ON )" the ON is four
			// tokens ahead.
			Token currentToken = parameterToken.Symbol.Index == (int)SqlTerminalType.POISON_MESSAGE_HANDLING ?
				ParsedTreeHelper.GetNextToken(parameterToken, 4) :
				ParsedTreeHelper.GetNextToken(parameterToken, 2);
			if (currentToken == null)
			{
				source.DataObjectsStore.SaveError(Resources.CannotParseObjectParam, "queue", parameterToken);
				return;
			}

			switch (parameterToken.Symbol.Index)
			{
				case (int)SqlTerminalType.STATUS:
					{
						// A single STATUS value drives both the receive and the enqueue flags.
						queue.IsReceiveEnabled = ParsedTreeHelper.GetValueFromOnOff(currentToken.AsNonterminal);
						queue.IsEnqueueEnabled = ParsedTreeHelper.GetValueFromOnOff(currentToken.AsNonterminal);
						break;
					}
				case (int)SqlTerminalType.RETENTION:
					{
						queue.IsRetentionEnabled = ParsedTreeHelper.GetValueFromOnOff(currentToken.AsNonterminal);
						break;
					}
				case (int)SqlTerminalType.ACTIVATION:
					{
						if (currentToken.Symbol.Index == (int)SqlTerminalType.DROP)
						{
							// "ACTIVATION ( DROP )" resets every activation field to an empty or
							// disabled value.
							queue.MaxReaders = 0;
							queue.ActivationProcedure = new ObjectName(string.Empty);
							queue.ExecuteAsPrincipalId = 0;
							queue.ExecuteAsPrincipalName = string.Empty;
							queue.IsActivationEnabled = false;
						}
						else if (currentToken.Symbol.Index == (int)SqlNonTerminalType.QUEUE_ACTIVATION_DETAILS)
						{
							ProcessQueueWithActivationOptionList(currentToken, queue);
						}
						else
						{
							source.DataObjectsStore.SaveError(Resources.CannotParseObjectParam, "queue", parameterToken);
						}
						break;
					}
				case (int)SqlTerminalType.POISON_MESSAGE_HANDLING:
					{
						// The poison-handling flag is read from an ON_OFF node among the keyword's
						// siblings. The token found at offset 4 serves only the null check above.
						Token posionHendlingRoot = parameterToken.Parent.FindTokenNonRecursive((int)SqlNonTerminalType.ON_OFF);
						if (posionHendlingRoot != null)
						{
							queue.IsPoisonMessageHandlingEnabled = ParsedTreeHelper.GetValueFromOnOff(posionHendlingRoot.AsNonterminal);
						}
						break;
					}
			}
		}

		/// <summary>
		/// Process queue WITH ACTIVATION option
		/// </summary>
		/// <param name="listToken">List token</param>
		/// <param name="queue">Queue related</param>
		private void ProcessQueueWithActivationOptionList(
			Token listToken, Queue queue)
		{
			var filter = new List<int>(
				new int[]
				{
					(int)SqlTerminalType.STATUS, (int)SqlTerminalType.PROCEDURE_NAME, (int)SqlTerminalType.MAX_QUEUE_READERS, (int)SqlTerminalType.EXECUTE_AS
				});
			List<Token> parameterTokens = ParsedTreeHelper.FindTokens(listToken.AsNonterminal, filter, null, filter);
			foreach (var currentToken in parameterTokens)
			{
				ProcessQueueWithActivationOption(currentToken, queue);
			}
		}

		/// <summary>
		/// Process separate option for ACTIVATION option
		/// </summary>
		/// <param name="parameterToken">Parameter token</param>
		/// <param name="queue">Queue related</param>
		private void ProcessQueueWithActivationOption(Token parameterToken,Queue queue)
		{
			// Each activation value is two tokens after its keyword. For example,
			// "MAX_QUEUE_READERS = 5" gives MaxReaders 5; int.Parse throws on text that is not an
			// integer.
			Token currentToken = ParsedTreeHelper.GetNextToken(parameterToken, 2);

			if (currentToken == null)
			{
				source.DataObjectsStore.SaveError(Resources.CannotParseObjectParam, "queue", parameterToken);
				return;
			}

			switch (parameterToken.Symbol.Index)
			{
				case (int)SqlTerminalType.MAX_QUEUE_READERS:
					{
						queue.MaxReaders = int.Parse(currentToken.Text);
						break;
					}
				case (int)SqlTerminalType.EXECUTE_AS:
					{
						switch (currentToken.Symbol.Index)
						{
							case (int)SqlTerminalType.StringLiteral:
								{
									queue.ExecuteAsPrincipalName = StringHelper.ExtractQuoteString(currentToken.Text);
									break;
								}
							case (int)SqlTerminalType.OWNER:
								{
									// OWNER is stored as principal id -2 with the name left
									// unchanged, while SELF takes the source's current user name.
									queue.ExecuteAsPrincipalId = -2;
									break;
								}
							case (int)SqlTerminalType.SELF:
								{
									queue.ExecuteAsPrincipalName = source.CurrentUser;
									break;
								}
							default:
								{
									source.DataObjectsStore.SaveError(Resources.CannotParseObjectParam, "queue", currentToken);
									break;
								}
						}
						break;
					}
				case (int)SqlTerminalType.STATUS:
					{
						queue.IsActivationEnabled = ParsedTreeHelper.GetValueFromOnOff(currentToken.AsNonterminal);
						break;
					}
				case (int)SqlTerminalType.PROCEDURE_NAME:
					{
						queue.ActivationProcedure = ObjectName.GetObjectName(currentToken.AsNonterminal);
						break;
					}
			}
		}

		/// <summary>
		/// Process queue ON option
		/// </summary>
		/// <param name="currentToken">Current token</param>
		/// <param name="queue">Queue related</param>
		private void ProcessQueueOnOption(Token currentToken, Queue queue)
		{
			// Only the first simple object name inside the ON option is used, and only its Name
			// part becomes DataSpaceName.
			Token filegroupRoot = ParsedTreeHelper.FindToken(currentToken.AsNonterminal, (int)SqlNonTerminalType.OBJECT_NAME_SIMPLE);
			if (filegroupRoot == null)
			{
				source.DataObjectsStore.SaveError(Resources.CannotParseObjectParam, "queue", currentToken);
				return;
			}

			ObjectName filegroupOption = ObjectName.GetObjectName(filegroupRoot.AsNonterminal);
			queue.DataSpaceName = filegroupOption.Name;
		}

		/// <summary>
		/// Parse queue alter object
		/// </summary>
		/// <param name="root">Nonterminal root token</param>
		private void ParseAlterObject(NonterminalToken root)
		{
			Queue queue = null;

			// The queue variable starts as null and is filled when the name following QUEUE is
			// seen.
			for (int i = 0; i < root.Tokens.Length; i++)
			{
				Token currentToken = root.Tokens[i];
				int tokenId = currentToken.Symbol.Index;

				switch (tokenId)
				{
					case (int)SqlNonTerminalType.ALTER_QUEUE_OPTION_LIST:
						{
							ProcessQueueWithOptionList(currentToken, queue);
							break;
						}

					case (int)SqlNonTerminalType.OBJECT_NAME:
						{
							Token via = ParsedTreeHelper.GetPreviousToken(currentToken);
							if (via == null || !via.IsTerminal || via.AsTerminal.Symbol.Index != (int)SqlTerminalType.QUEUE)
							{
								continue;
							}
							string name = ObjectName.GetObjectName(currentToken).Name;
							// The lookup uses the queue name only; any schema in the statement is
							// ignored.
							queue = source.DataObjectsStore.FindObject(SqlTypes.Queue, name) as Queue;
							if (queue == null)
							{
								// A queue that is not in the store saves an error and stops
								// processing the rest of the statement.
								source.DataObjectsStore.SaveError(Resources.CannotParseObjectParam, "queue", currentToken);
								return;
							}
							break;
						}
				}
			}
		}
	}
}
