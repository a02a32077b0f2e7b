/*
 * Walks T-SQL ScriptDom syntax-tree nodes for service, full-text index, search property list,
 * login, signature, conversation, schema and key statements, handing each node it reaches to the
 * overload of this partial class that matches its static type. Each overload returns at once on
 * null. When typeTest is true, some overloads first redirect the node to the handler for its
 * runtime subtype. The node is then passed to its base type's handler with typeTest false, and its
 * child properties and lists are visited after that. List overloads feed each element back in with
 * typeTest true, so every element reaches its most derived handler.
 */
using System;
using System.Collections.Generic;
using Microsoft.SqlServer.TransactSql.ScriptDom;
namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	public partial class TokensRefererencesCleaner
	{
		/// <summary>
		/// Each catalog option is sent on with typeTest true, so its runtime type picks the
		/// handler. The list's own typeTest argument is never read, and a null list does nothing.
		/// </summary>
		private static void CleanEnumerable(IList<FullTextCatalogOption> statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			foreach (FullTextCatalogOption statement2 in statement)
			{
				CleanType(statement2, true);
			}
		}
		/// <summary>
		/// Shared handler for the create and alter service forms. It acts as the dispatcher when
		/// typeTest is true and as the base-part cleaner when a subtype handler calls it with
		/// false.
		/// </summary>
		private static void CleanType(AlterCreateServiceStatementBase statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			// Subtype handlers call back here with typeTest false. If this redirect ran for them,
			// it would send the node straight back to the handler that called, and the two would
			// recurse without end.
			if (typeTest)
			{
				// The test matches the exact type or any class derived from it, so a subclass of
				// CreateServiceStatement goes to the same handler. The tests run in order and the
				// first match wins.
				if (statement.GetType() == typeof(CreateServiceStatement) || statement.GetType().IsSubclassOf(typeof(CreateServiceStatement)))
				{
					Clean((CreateServiceStatement)statement, true);
					return;
				}
				if (statement.GetType() == typeof(AlterServiceStatement) || statement.GetType().IsSubclassOf(typeof(AlterServiceStatement)))
				{
					Clean((AlterServiceStatement)statement, true);
					return;
				}
			}
			// Reached when no subtype matched or typeTest was false. The TSqlStatement part is
			// handled first, then the service name, queue name and contract list.
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.Name, true);
			CleanType(statement.QueueName, true);
			CleanEnumerable(statement.ServiceContracts, true);
		}

		/// <summary>
		/// Example: a CreateServiceStatement arriving with either typeTest value goes to the shared
		/// handler with false. That handler cleans the statement part, name, queue and contracts
		/// without dispatching again, and then Owner is cleaned here.
		/// </summary>
		public static void Clean(CreateServiceStatement statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((AlterCreateServiceStatementBase)statement, false);
			CleanType(statement.Owner, true);
		}

		/// <summary>
		/// The alter form adds no children to the shared part, so it only forwards there with
		/// typeTest false.
		/// </summary>
		public static void Clean(AlterServiceStatement statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((AlterCreateServiceStatementBase)statement, false);
		}
		/// <summary>
		/// A contract is handled at the TSqlFragment level before its name is visited.
		/// </summary>
		private static void CleanType(ServiceContract statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TSqlFragment)statement, false);
			CleanType(statement.Name, true);
		}
		/// <summary>
		/// Contracts are dispatched one by one with typeTest true.
		/// </summary>
		private static void CleanEnumerable(IList<ServiceContract> statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			// A null entry is still passed on, and the element handler's null check stops it, so
			// gaps in the list are skipped.
			foreach (ServiceContract statement2 in statement)
			{
				CleanType(statement2, true);
			}
		}
		/// <summary>
		/// No subtypes are tested here, so typeTest is not read. The statement part is handled,
		/// then the table name.
		/// </summary>
		private static void CleanType(DropFullTextIndexStatement statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.TableName, true);
		}
		/// <summary>
		/// Same shape as the other drop handlers: the statement part, then the type's name.
		/// </summary>
		private static void CleanType(DropTypeStatement statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.Name, true);
		}
		/// <summary>
		/// This statement has no children beyond its TSqlStatement part.
		/// </summary>
		private static void CleanType(DropMasterKeyStatement statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TSqlStatement)statement, false);
		}

		/// <summary>
		/// Public entry point. The function name is visited before the boundary value, and typeTest
		/// is not read.
		/// </summary>
		public static void Clean(AlterPartitionFunctionStatement statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.Name, true);
			CleanType(statement.Boundary, true);
		}
		/// <summary>
		/// The scheme name is visited, then the filegroup.
		/// </summary>
		private static void CleanType(AlterPartitionSchemeStatement statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.Name, true);
			CleanType(statement.FileGroup, true);
		}

		/// <summary>
		/// OnName is visited before the action. The action is passed with typeTest true so that it
		/// reaches the handler for its concrete kind.
		/// </summary>
		public static void Clean(AlterFullTextIndexStatement statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.OnName, true);
			CleanType(statement.Action, true);
		}
		/// <summary>
		/// Six action subtypes are tested in order, and the first exact-or-subclass match handles
		/// the node and returns. An action of any other type, or a call with typeTest false, gets
		/// only the TSqlFragment-level handling at the end.
		/// </summary>
		private static void CleanType(AlterFullTextIndexAction statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			if (typeTest)
			{
				if (statement.GetType() == typeof(SimpleAlterFullTextIndexAction) || statement.GetType().IsSubclassOf(typeof(SimpleAlterFullTextIndexAction)))
				{
					CleanType((SimpleAlterFullTextIndexAction)statement, true);
					return;
				}
				if (statement.GetType() == typeof(SetStopListAlterFullTextIndexAction) || statement.GetType().IsSubclassOf(typeof(SetStopListAlterFullTextIndexAction)))
				{
					CleanType((SetStopListAlterFullTextIndexAction)statement, true);
					return;
				}
				if (statement.GetType() == typeof(SetSearchPropertyListAlterFullTextIndexAction) || statement.GetType().IsSubclassOf(typeof(SetSearchPropertyListAlterFullTextIndexAction)))
				{
					CleanType((SetSearchPropertyListAlterFullTextIndexAction)statement, true);
					return;
				}
				if (statement.GetType() == typeof(DropAlterFullTextIndexAction) || statement.GetType().IsSubclassOf(typeof(DropAlterFullTextIndexAction)))
				{
					CleanType((DropAlterFullTextIndexAction)statement, true);
					return;
				}
				if (statement.GetType() == typeof(AddAlterFullTextIndexAction) || statement.GetType().IsSubclassOf(typeof(AddAlterFullTextIndexAction)))
				{
					CleanType((AddAlterFullTextIndexAction)statement, true);
					return;
				}
				if (statement.GetType() == typeof(AlterColumnAlterFullTextIndexAction) || statement.GetType().IsSubclassOf(typeof(AlterColumnAlterFullTextIndexAction)))
				{
					CleanType((AlterColumnAlterFullTextIndexAction)statement, true);
					return;
				}
			}
			CleanType((TSqlFragment)statement, false);
		}
		/// <summary>
		/// Simple actions add no children, so only the shared action base is handled. Passing false
		/// keeps the base from dispatching back here.
		/// </summary>
		private static void CleanType(SimpleAlterFullTextIndexAction statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((AlterFullTextIndexAction)statement, false);
		}
		/// <summary>
		/// The action base is handled, then the stop-list option.
		/// </summary>
		private static void CleanType(SetStopListAlterFullTextIndexAction statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((AlterFullTextIndexAction)statement, false);
			CleanType(statement.StopListOption, true);
		}
		/// <summary>
		/// The action base is handled, then the search-property-list option.
		/// </summary>
		private static void CleanType(SetSearchPropertyListAlterFullTextIndexAction statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((AlterFullTextIndexAction)statement, false);
			CleanType(statement.SearchPropertyListOption, true);
		}
		/// <summary>
		/// The Columns list goes through the list overload with typeTest true.
		/// </summary>
		private static void CleanType(DropAlterFullTextIndexAction statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((AlterFullTextIndexAction)statement, false);
			CleanEnumerable(statement.Columns, true);
		}
		/// <summary>
		/// Same as the drop action: the action base first, then the Columns list.
		/// </summary>
		private static void CleanType(AddAlterFullTextIndexAction statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((AlterFullTextIndexAction)statement, false);
			CleanEnumerable(statement.Columns, true);
		}
		/// <summary>
		/// The action base is handled, then the single altered column.
		/// </summary>
		private static void CleanType(AlterColumnAlterFullTextIndexAction statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((AlterFullTextIndexAction)statement, false);
			CleanType(statement.Column, true);
		}

		/// <summary>
		/// The name, source property list and owner are visited in that order after the statement
		/// part.
		/// </summary>
		public static void Clean(CreateSearchPropertyListStatement statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.Name, true);
			CleanType(statement.SourceSearchPropertyList, true);
			CleanType(statement.Owner, true);
		}

		/// <summary>
		/// The action is passed with typeTest true so that the add and drop forms reach their own
		/// handlers.
		/// </summary>
		public static void Clean(AlterSearchPropertyListStatement statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.Name, true);
			CleanType(statement.Action, true);
		}
		/// <summary>
		/// Two action subtypes are tested. Anything else, or a call with typeTest false, falls
		/// through to fragment-level handling only.
		/// </summary>
		private static void CleanType(SearchPropertyListAction statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			if (typeTest)
			{
				if (statement.GetType() == typeof(AddSearchPropertyListAction) || statement.GetType().IsSubclassOf(typeof(AddSearchPropertyListAction)))
				{
					CleanType((AddSearchPropertyListAction)statement, true);
					return;
				}
				if (statement.GetType() == typeof(DropSearchPropertyListAction) || statement.GetType().IsSubclassOf(typeof(DropSearchPropertyListAction)))
				{
					CleanType((DropSearchPropertyListAction)statement, true);
					return;
				}
			}
			CleanType((TSqlFragment)statement, false);
		}
		/// <summary>
		/// The add action has four child values, each visited after the shared action base.
		/// </summary>
		private static void CleanType(AddSearchPropertyListAction statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((SearchPropertyListAction)statement, false);
			CleanType(statement.PropertyName, true);
			CleanType(statement.Guid, true);
			CleanType(statement.Id, true);
			CleanType(statement.Description, true);
		}
		/// <summary>
		/// The drop action carries only the property name beyond the shared base.
		/// </summary>
		private static void CleanType(DropSearchPropertyListAction statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((SearchPropertyListAction)statement, false);
			CleanType(statement.PropertyName, true);
		}

		/// <summary>
		/// The source is passed with typeTest true so that the password, Windows, certificate or
		/// asymmetric key form picks its handler.
		/// </summary>
		public static void Clean(CreateLoginStatement statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.Name, true);
			CleanType(statement.Source, true);
		}
		/// <summary>
		/// Four login-source subtypes are tested in order, and an unmatched type gets only the
		/// TSqlFragment handling.
		/// </summary>
		private static void CleanType(CreateLoginSource statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			if (typeTest)
			{
				if (statement.GetType() == typeof(PasswordCreateLoginSource) || statement.GetType().IsSubclassOf(typeof(PasswordCreateLoginSource)))
				{
					CleanType((PasswordCreateLoginSource)statement, true);
					return;
				}
				if (statement.GetType() == typeof(WindowsCreateLoginSource) || statement.GetType().IsSubclassOf(typeof(WindowsCreateLoginSource)))
				{
					CleanType((WindowsCreateLoginSource)statement, true);
					return;
				}
				if (statement.GetType() == typeof(CertificateCreateLoginSource) || statement.GetType().IsSubclassOf(typeof(CertificateCreateLoginSource)))
				{
					CleanType((CertificateCreateLoginSource)statement, true);
					return;
				}
				if (statement.GetType() == typeof(AsymmetricKeyCreateLoginSource) || statement.GetType().IsSubclassOf(typeof(AsymmetricKeyCreateLoginSource)))
				{
					CleanType((AsymmetricKeyCreateLoginSource)statement, true);
					return;
				}
			}
			CleanType((TSqlFragment)statement, false);
		}
		/// <summary>
		/// The password is visited before the options list.
		/// </summary>
		private static void CleanType(PasswordCreateLoginSource statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((CreateLoginSource)statement, false);
			CleanType(statement.Password, true);
			CleanEnumerable(statement.Options, true);
		}
		/// <summary>
		/// Only the options list is visited beyond the shared source base.
		/// </summary>
		private static void CleanType(WindowsCreateLoginSource statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((CreateLoginSource)statement, false);
			CleanEnumerable(statement.Options, true);
		}
		/// <summary>
		/// The certificate and credential are visited after the shared source base.
		/// </summary>
		private static void CleanType(CertificateCreateLoginSource statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((CreateLoginSource)statement, false);
			CleanType(statement.Certificate, true);
			CleanType(statement.Credential, true);
		}
		/// <summary>
		/// The key and credential are visited after the shared source base.
		/// </summary>
		private static void CleanType(AsymmetricKeyCreateLoginSource statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((CreateLoginSource)statement, false);
			CleanType(statement.Key, true);
			CleanType(statement.Credential, true);
		}

		/// <summary>
		/// Unlike most dispatchers here, this one is public, and its subtype handlers call back
		/// into it by name with typeTest false. Example: an AlterLoginOptionsStatement entering
		/// with true matches the first test. Its handler calls here with false, which skips this
		/// block, cleans the statement part and Name, and then returns so that Options is cleaned.
		/// </summary>
		public static void Clean(AlterLoginStatement statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			if (typeTest)
			{
				if (statement.GetType() == typeof(AlterLoginOptionsStatement) || statement.GetType().IsSubclassOf(typeof(AlterLoginOptionsStatement)))
				{
					CleanType((AlterLoginOptionsStatement)statement, true);
					return;
				}
				if (statement.GetType() == typeof(AlterLoginEnableDisableStatement) || statement.GetType().IsSubclassOf(typeof(AlterLoginEnableDisableStatement)))
				{
					CleanType((AlterLoginEnableDisableStatement)statement, true);
					return;
				}
				if (statement.GetType() == typeof(AlterLoginAddDropCredentialStatement) || statement.GetType().IsSubclassOf(typeof(AlterLoginAddDropCredentialStatement)))
				{
					CleanType((AlterLoginAddDropCredentialStatement)statement, true);
					return;
				}
			}
			// Reached by subtype handlers, by an unmatched login statement, or by a caller passing
			// false.
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.Name, true);
		}
		/// <summary>
		/// The base part is handled before the Options list.
		/// </summary>
		private static void CleanType(AlterLoginOptionsStatement statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			Clean((AlterLoginStatement)statement, false);
			CleanEnumerable(statement.Options, true);
		}
		/// <summary>
		/// The enable or disable form has nothing beyond the base statement and its name.
		/// </summary>
		private static void CleanType(AlterLoginEnableDisableStatement statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			Clean((AlterLoginStatement)statement, false);
		}
		/// <summary>
		/// The credential name is visited after the base part.
		/// </summary>
		private static void CleanType(AlterLoginAddDropCredentialStatement statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			Clean((AlterLoginStatement)statement, false);
			CleanType(statement.CredentialName, true);
		}
		/// <summary>
		/// The cookie expression is the only child visited after the statement part.
		/// </summary>
		private static void CleanType(RevertStatement statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.Cookie, true);
		}
		private static void CleanType(DropQueueStatement statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.Name, true);
		}
		/// <summary>
		/// Both signature subtypes add nothing of their own. Whichever branch runs ends up back
		/// here with false, where Element and the Cryptos list are cleaned.
		/// </summary>
		private static void CleanType(SignatureStatementBase statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			if (typeTest)
			{
				if (statement.GetType() == typeof(AddSignatureStatement) || statement.GetType().IsSubclassOf(typeof(AddSignatureStatement)))
				{
					CleanType((AddSignatureStatement)statement, true);
					return;
				}
				if (statement.GetType() == typeof(DropSignatureStatement) || statement.GetType().IsSubclassOf(typeof(DropSignatureStatement)))
				{
					CleanType((DropSignatureStatement)statement, true);
					return;
				}
			}
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.Element, true);
			CleanEnumerable(statement.Cryptos, true);
		}
		/// <summary>
		/// Forwards with false so that the base handler does not redirect back here.
		/// </summary>
		private static void CleanType(AddSignatureStatement statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((SignatureStatementBase)statement, false);
		}
		private static void CleanType(DropSignatureStatement statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((SignatureStatementBase)statement, false);
		}
		/// <summary>
		/// The Notifications list is visited before the scope.
		/// </summary>
		private static void CleanType(DropEventNotificationStatement statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TSqlStatement)statement, false);
			CleanEnumerable(statement.Notifications, true);
			CleanType(statement.Scope, true);
		}
		/// <summary>
		/// The cookie is visited before the execution context.
		/// </summary>
		private static void CleanType(ExecuteAsStatement statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.Cookie, true);
			CleanType(statement.ExecuteContext, true);
		}
		/// <summary>
		/// The conversation handle, error code and error description are visited in that order.
		/// </summary>
		private static void CleanType(EndConversationStatement statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.Conversation, true);
			CleanType(statement.ErrorCode, true);
			CleanType(statement.ErrorDescription, true);
		}
		/// <summary>
		/// The conversation is visited, then the target group.
		/// </summary>
		private static void CleanType(MoveConversationStatement statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.Conversation, true);
			CleanType(statement.Group, true);
		}
		/// <summary>
		/// ConversationHandles is a list, so it goes through a CleanEnumerable overload rather than
		/// CleanType.
		/// </summary>
		private static void CleanType(SendStatement statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TSqlStatement)statement, false);
			CleanEnumerable(statement.ConversationHandles, true);
			CleanType(statement.MessageTypeName, true);
			CleanType(statement.MessageBody, true);
		}
		/// <summary>
		/// The schema name is visited, then the object being transferred.
		/// </summary>
		private static void CleanType(AlterSchemaStatement statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.Name, true);
			CleanType(statement.ObjectName, true);
		}

		/// <summary>
		/// Public entry point. The name, AttestedBy and both passwords are visited after the
		/// statement part.
		/// </summary>
		public static void Clean(AlterAsymmetricKeyStatement statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.Name, true);
			CleanType(statement.AttestedBy, true);
			CleanType(statement.EncryptionPassword, true);
			CleanType(statement.DecryptionPassword, true);
		}
		/// <summary>
		/// The account is visited, then the password.
		/// </summary>
		private static void CleanType(AlterServiceMasterKeyStatement statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.Account, true);
			CleanType(statement.Password, true);
		}
		/// <summary>
		/// The dialog handle is visited, then the timeout.
		/// </summary>
		private static void CleanType(BeginConversationTimerStatement statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.Handle, true);
			CleanType(statement.Timeout, true);
		}
		/// <summary>
		/// Five single child values are visited in order, then the Options list, whose elements are
		/// dispatched by runtime type.
		/// </summary>
		private static void CleanType(BeginDialogStatement statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.Handle, true);
			CleanType(statement.InitiatorServiceName, true);
			CleanType(statement.TargetServiceName, true);
			CleanType(statement.InstanceSpec, true);
			CleanType(statement.ContractName, true);
			CleanEnumerable(statement.Options, true);
		}
		/// <summary>
		/// The scalar-expression and on/off subtypes are tested in that order. An unmatched option
		/// gets only fragment-level handling.
		/// </summary>
		private static void CleanType(DialogOption statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			if (typeTest)
			{
				if (statement.GetType() == typeof(ScalarExpressionDialogOption) || statement.GetType().IsSubclassOf(typeof(ScalarExpressionDialogOption)))
				{
					CleanType((ScalarExpressionDialogOption)statement, true);
					return;
				}
				if (statement.GetType() == typeof(OnOffDialogOption) || statement.GetType().IsSubclassOf(typeof(OnOffDialogOption)))
				{
					CleanType((OnOffDialogOption)statement, true);
					return;
				}
			}
			CleanType((TSqlFragment)statement, false);
		}
		/// <summary>
		/// The option's Value is visited after the shared option base.
		/// </summary>
		private static void CleanType(ScalarExpressionDialogOption statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((DialogOption)statement, false);
			CleanType(statement.Value, true);
		}
		/// <summary>
		/// The on/off form carries nothing beyond the shared option base.
		/// </summary>
		private static void CleanType(OnOffDialogOption statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((DialogOption)statement, false);
		}

		/// <summary>
		/// Each option is redirected by its runtime type. A null list returns, and a null entry is
		/// stopped by the dispatcher's own null check.
		/// </summary>
		private static void CleanEnumerable(IList<DialogOption> statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			foreach (DialogOption statement2 in statement)
			{
				CleanType(statement2, true);
			}
		}
		/// <summary>
		/// Four backup and restore subtypes are tested in order. An unmatched type, or a call with
		/// typeTest false, cleans the statement part, then File and Password.
		/// </summary>
		private static void CleanType(BackupRestoreMasterKeyStatementBase statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			if (typeTest)
			{
				if (statement.GetType() == typeof(BackupServiceMasterKeyStatement) || statement.GetType().IsSubclassOf(typeof(BackupServiceMasterKeyStatement)))
				{
					CleanType((BackupServiceMasterKeyStatement)statement, true);
					return;
				}
				if (statement.GetType() == typeof(RestoreServiceMasterKeyStatement) || statement.GetType().IsSubclassOf(typeof(RestoreServiceMasterKeyStatement)))
				{
					CleanType((RestoreServiceMasterKeyStatement)statement, true);
					return;
				}
				if (statement.GetType() == typeof(BackupMasterKeyStatement) || statement.GetType().IsSubclassOf(typeof(BackupMasterKeyStatement)))
				{
					CleanType((BackupMasterKeyStatement)statement, true);
					return;
				}
				if (statement.GetType() == typeof(RestoreMasterKeyStatement) || statement.GetType().IsSubclassOf(typeof(RestoreMasterKeyStatement)))
				{
					CleanType((RestoreMasterKeyStatement)statement, true);
					return;
				}
			}
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.File, true);
			CleanType(statement.Password, true);
		}
	}
}
