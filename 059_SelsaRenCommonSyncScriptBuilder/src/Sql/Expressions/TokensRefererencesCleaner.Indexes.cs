/*
 * Walks the Transact-SQL syntax tree for queue options, index statements, full-text indexes, event
 * notifications, master keys and roles, descending into every child node. Each overload returns at
 * once on null. When typeTest is true, it checks the runtime type against known subclasses and
 * hands off to the most specific overload. That overload calls its base type's overload with
 * typeTest false, so base members are handled once without a second dispatch. After the base step,
 * child properties go back through the overload set with typeTest true, and lists go element by
 * element through CleanEnumerable overloads.
 */
using System;
using System.Collections.Generic;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	public partial class TokensRefererencesCleaner
	{
		/// <summary>
		/// Entry for any queue option. With typeTest true the checks run in order and the first
		/// match returns. A type matching none of the four checks, or a call with typeTest false
		/// from a subclass overload, falls through to the general fragment overload.
		/// </summary>
		static void CleanType(QueueOption statement, bool typeTest)
		{
			if (statement == null)
				return;
			if (typeTest == true)
			{
				// Testing the exact type or a subclass lets a further-derived node still reach
				// this handler. GetType is needed because overload resolution only sees the
				// declared type, which here is always QueueOption.
				if (statement.GetType() == typeof(QueueStateOption) || statement.GetType().IsSubclassOf(typeof(QueueStateOption)))
				{
					CleanType((QueueStateOption)statement, true);
					return;
				}
				if (statement.GetType() == typeof(QueueProcedureOption) || statement.GetType().IsSubclassOf(typeof(QueueProcedureOption)))
				{
					CleanType((QueueProcedureOption)statement, true);
					return;
				}
				if (statement.GetType() == typeof(QueueValueOption) || statement.GetType().IsSubclassOf(typeof(QueueValueOption)))
				{
					CleanType((QueueValueOption)statement, true);
					return;
				}
				if (statement.GetType() == typeof(QueueExecuteAsOption) || statement.GetType().IsSubclassOf(typeof(QueueExecuteAsOption)))
				{
					CleanType((QueueExecuteAsOption)statement, true);
					return;
				}
			}
			CleanType((TSqlFragment)statement, false);
		}
		
		static void CleanType(QueueStateOption statement, bool typeTest)
		{
			if (statement == null)
				return;
			// Passing false is what ends the recursion: with true, the queue-option overload would
			// test the runtime type, find QueueStateOption again and call back here without end.
			CleanType((QueueOption)statement, false);
		}
		
		static void CleanType(QueueProcedureOption statement, bool typeTest)
		{
			if (statement == null)
				return;
			CleanType((QueueOption)statement, false);
			CleanType(statement.OptionValue, true);
		}
		
		static void CleanType(QueueValueOption statement, bool typeTest)
		{
			if (statement == null)
				return;
			CleanType((QueueOption)statement, false);
			CleanType(statement.OptionValue, true);
		}
		
		static void CleanType(QueueExecuteAsOption statement, bool typeTest)
		{
			if (statement == null)
				return;
			CleanType((QueueOption)statement, false);
			CleanType(statement.OptionValue, true);
		}
		
		/// <summary>
		/// A null list is skipped and an empty one does nothing. Each element goes with typeTest
		/// true, so a list typed as QueueOption still reaches the handler for each element's
		/// runtime type.
		/// </summary>
		static void CleanEnumerable(IList<QueueOption> statement, bool typeTest)
		{
			if (statement == null)
				return;
			foreach (var element in statement)
				CleanType(element, true);
		}
		
		/// <summary>
		/// Dispatches index statements to the alter, XML, selective XML and create-index handlers.
		/// Only when no subclass matches, or typeTest is false, does this overload walk the shared
		/// parts itself.
		/// </summary>
		static void CleanType(IndexStatement statement, bool typeTest)
		{
			if (statement == null)
				return;
			if (typeTest == true)
			{
				if (statement.GetType() == typeof(AlterIndexStatement) || statement.GetType().IsSubclassOf(typeof(AlterIndexStatement)))
				{
					Clean((AlterIndexStatement)statement, true);
					return;
				}
				if (statement.GetType() == typeof(CreateXmlIndexStatement) || statement.GetType().IsSubclassOf(typeof(CreateXmlIndexStatement)))
				{
					CleanType((CreateXmlIndexStatement)statement, true);
					return;
				}
				if (statement.GetType() == typeof(CreateSelectiveXmlIndexStatement) || statement.GetType().IsSubclassOf(typeof(CreateSelectiveXmlIndexStatement)))
				{
					CleanType((CreateSelectiveXmlIndexStatement)statement, true);
					return;
				}
				if (statement.GetType() == typeof(CreateIndexStatement) || statement.GetType().IsSubclassOf(typeof(CreateIndexStatement)))
				{
					Clean((CreateIndexStatement)statement, true);
					return;
				}
			}
			// Every subclass handler reaches this point with typeTest false. The statement base,
			// Name, OnName and IndexOptions are therefore walked once per index statement, before
			// the subclass adds its own members.
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.Name, true);
			CleanType(statement.OnName, true);
			CleanEnumerable(statement.IndexOptions, true);
		}
		/// <summary>
		/// Worked trace for an ALTER INDEX node: the base step walks the statement, Name, OnName
		/// and IndexOptions. Partition, PromotedPaths and XmlNamespaces follow in that order.
		/// </summary>
		public static void Clean(AlterIndexStatement statement, bool typeTest)
		{
			if (statement == null)
				return;
			CleanType((IndexStatement)statement, false);
			CleanType(statement.Partition, true);
			CleanEnumerable(statement.PromotedPaths, true);
			CleanType(statement.XmlNamespaces, true);
		}
		
		/// <summary>
		/// No subclass tests here: after the fragment base, the five members of a promoted path are
		/// each handed to their own overload.
		/// </summary>
		static void CleanType(SelectiveXmlIndexPromotedPath statement, bool typeTest)
		{
			if (statement == null)
				return;
			CleanType((TSqlFragment)statement, false);
			CleanType(statement.Name, true);
			CleanType(statement.Path, true);
			CleanType(statement.SQLDataType, true);
			CleanType(statement.XQueryDataType, true);
			CleanType(statement.MaxLength, true);
		}
		
		static void CleanEnumerable(IList<SelectiveXmlIndexPromotedPath> statement, bool typeTest)
		{
			if (statement == null)
				return;
			foreach (var element in statement)
				CleanType(element, true);
		}
		
		/// <summary>
		/// The XML column and secondary index name are walked after the shared index members.
		/// </summary>
		static void CleanType(CreateXmlIndexStatement statement, bool typeTest)
		{
			if (statement == null)
				return;
			CleanType((IndexStatement)statement, false);
			CleanType(statement.XmlColumn, true);
			CleanType(statement.SecondaryXmlIndexName, true);
		}
		
		/// <summary>
		/// Shares the index base walk with the plain XML index, then adds the column, promoted path
		/// list, namespaces, the index it uses and the path name.
		/// </summary>
		static void CleanType(CreateSelectiveXmlIndexStatement statement, bool typeTest)
		{
			if (statement == null)
				return;
			CleanType((IndexStatement)statement, false);
			CleanType(statement.XmlColumn, true);
			CleanEnumerable(statement.PromotedPaths, true);
			CleanType(statement.XmlNamespaces, true);
			CleanType(statement.UsingXmlIndexName, true);
			CleanType(statement.PathName, true);
		}
		/// <summary>
		/// Reached from the index dispatch when a node matches CreateIndexStatement. Key columns,
		/// included columns, storage target, filter predicate and FILESTREAM location are walked
		/// after the shared index members.
		/// </summary>
		public static void Clean(CreateIndexStatement statement, bool typeTest)
		{
			if (statement == null)
				return;
			CleanType((IndexStatement)statement, false);
			CleanEnumerable(statement.Columns, true);
			CleanEnumerable(statement.IncludeColumns, true);
			CleanType(statement.OnFileGroupOrPartitionScheme, true);
			CleanType(statement.FilterPredicate, true);
			CleanType(statement.FileStreamOn, true);
		}
		/// <summary>
		/// Full-text indexes do not pass through the IndexStatement dispatch. This handler starts
		/// from the statement base directly, then walks the table name, columns, key index,
		/// catalog/filegroup pair and options.
		/// </summary>
		public static void Clean(CreateFullTextIndexStatement statement, bool typeTest)
		{
			if (statement == null)
				return;
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.OnName, true);
			CleanEnumerable(statement.FullTextIndexColumns, true);
			CleanType(statement.KeyIndexName, true);
			CleanType(statement.CatalogAndFileGroup, true);
			CleanEnumerable(statement.Options, true);
		}
		
		/// <summary>
		/// Each column's name, type column and language term are walked after the fragment base.
		/// </summary>
		static void CleanType(FullTextIndexColumn statement, bool typeTest)
		{
			if (statement == null)
				return;
			CleanType((TSqlFragment)statement, false);
			CleanType(statement.Name, true);
			CleanType(statement.TypeColumn, true);
			CleanType(statement.LanguageTerm, true);
		}
		
		static void CleanEnumerable(IList<FullTextIndexColumn> statement, bool typeTest)
		{
			if (statement == null)
				return;
			foreach (var element in statement)
				CleanType(element, true);
		}
		
		/// <summary>
		/// Catalog name and filegroup name are walked independently, so either may be absent.
		/// </summary>
		static void CleanType(FullTextCatalogAndFileGroup statement, bool typeTest)
		{
			if (statement == null)
				return;
			CleanType((TSqlFragment)statement, false);
			CleanType(statement.CatalogName, true);
			CleanType(statement.FileGroupName, true);
		}
		
		/// <summary>
		/// Three full-text option kinds are recognised. Any other option reaches only the fragment
		/// base.
		/// </summary>
		static void CleanType(FullTextIndexOption statement, bool typeTest)
		{
			if (statement == null)
				return;
			if (typeTest == true)
			{
				if (statement.GetType() == typeof(ChangeTrackingFullTextIndexOption) || statement.GetType().IsSubclassOf(typeof(ChangeTrackingFullTextIndexOption)))
				{
					CleanType((ChangeTrackingFullTextIndexOption)statement, true);
					return;
				}
				if (statement.GetType() == typeof(StopListFullTextIndexOption) || statement.GetType().IsSubclassOf(typeof(StopListFullTextIndexOption)))
				{
					CleanType((StopListFullTextIndexOption)statement, true);
					return;
				}
				if (statement.GetType() == typeof(SearchPropertyListFullTextIndexOption) || statement.GetType().IsSubclassOf(typeof(SearchPropertyListFullTextIndexOption)))
				{
					CleanType((SearchPropertyListFullTextIndexOption)statement, true);
					return;
				}
			}
			CleanType((TSqlFragment)statement, false);
		}
		
		/// <summary>
		/// Adds no members of its own, so this overload only routes back to the base step with
		/// typeTest false.
		/// </summary>
		static void CleanType(ChangeTrackingFullTextIndexOption statement, bool typeTest)
		{
			if (statement == null)
				return;
			CleanType((FullTextIndexOption)statement, false);
		}
		
		static void CleanType(StopListFullTextIndexOption statement, bool typeTest)
		{
			if (statement == null)
				return;
			CleanType((FullTextIndexOption)statement, false);
			CleanType(statement.StopListName, true);
		}
		
		static void CleanType(SearchPropertyListFullTextIndexOption statement, bool typeTest)
		{
			if (statement == null)
				return;
			CleanType((FullTextIndexOption)statement, false);
			CleanType(statement.PropertyListName, true);
		}
		
		static void CleanEnumerable(IList<FullTextIndexOption> statement, bool typeTest)
		{
			if (statement == null)
				return;
			foreach (var element in statement)
				CleanType(element, true);
		}
		/// <summary>
		/// Walks the name, scope, each event-type group, target service and broker instance, in
		/// that order.
		/// </summary>
		public static void Clean(CreateEventNotificationStatement statement, bool typeTest)
		{
			if (statement == null)
				return;
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.Name, true);
			CleanType(statement.Scope, true);
			CleanEnumerable(statement.EventTypeGroups, true);
			CleanType(statement.BrokerService, true);
			CleanType(statement.BrokerInstanceSpecifier, true);
		}
		
		/// <summary>
		/// QueueName is walked after the fragment base.
		/// </summary>
		static void CleanType(EventNotificationObjectScope statement, bool typeTest)
		{
			if (statement == null)
				return;
			CleanType((TSqlFragment)statement, false);
			CleanType(statement.QueueName, true);
		}
		
		/// <summary>
		/// Elements are typed EventTypeGroupContainer, so each goes to the CleanType overload for
		/// that declared type.
		/// </summary>
		static void CleanEnumerable(IList<EventTypeGroupContainer> statement, bool typeTest)
		{
			if (statement == null)
				return;
			foreach (var element in statement)
				CleanType(element, true);
		}
		
		/// <summary>
		/// The create and alter handlers add nothing of their own. Both come back here with
		/// typeTest false and end at the statement base plus Password.
		/// </summary>
		static void CleanType(MasterKeyStatement statement, bool typeTest)
		{
			if (statement == null)
				return;
			if (typeTest == true)
			{
				if (statement.GetType() == typeof(CreateMasterKeyStatement) || statement.GetType().IsSubclassOf(typeof(CreateMasterKeyStatement)))
				{
					CleanType((CreateMasterKeyStatement)statement, true);
					return;
				}
				if (statement.GetType() == typeof(AlterMasterKeyStatement) || statement.GetType().IsSubclassOf(typeof(AlterMasterKeyStatement)))
				{
					CleanType((AlterMasterKeyStatement)statement, true);
					return;
				}
			}
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.Password, true);
		}
		
		static void CleanType(CreateMasterKeyStatement statement, bool typeTest)
		{
			if (statement == null)
				return;
			CleanType((MasterKeyStatement)statement, false);
		}
		
		static void CleanType(AlterMasterKeyStatement statement, bool typeTest)
		{
			if (statement == null)
				return;
			CleanType((MasterKeyStatement)statement, false);
		}
		
		/// <summary>
		/// Worked trace for a CreateServerRoleStatement with typeTest true: the first check
		/// matches, because it subclasses CreateRoleStatement. Clean(CreateRoleStatement, true)
		/// then matches the server-role check, and that handler calls Clean(CreateRoleStatement,
		/// false). This method then runs with false, walking the statement base and Name, and Owner
		/// is walked last.
		/// </summary>
		static void CleanType(RoleStatement statement, bool typeTest)
		{
			if (statement == null)
				return;
			if (typeTest == true)
			{
				if (statement.GetType() == typeof(CreateRoleStatement) || statement.GetType().IsSubclassOf(typeof(CreateRoleStatement)))
				{
					Clean((CreateRoleStatement)statement, true);
					return;
				}
				if (statement.GetType() == typeof(AlterRoleStatement) || statement.GetType().IsSubclassOf(typeof(AlterRoleStatement)))
				{
					CleanType((AlterRoleStatement)statement, true);
					return;
				}
			}
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.Name, true);
		}
		/// <summary>
		/// As a public entry it can be handed a server-role statement directly, so it tests for
		/// that subclass before doing the role work.
		/// </summary>
		public static void Clean(CreateRoleStatement statement, bool typeTest)
		{
			if (statement == null)
				return;
			if (typeTest == true)
			{
				if (statement.GetType() == typeof(CreateServerRoleStatement) || statement.GetType().IsSubclassOf(typeof(CreateServerRoleStatement)))
				{
					CleanType((CreateServerRoleStatement)statement, true);
					return;
				}
			}
			// The role base, including Name, is walked before Owner.
			CleanType((RoleStatement)statement, false);
			CleanType(statement.Owner, true);
		}
		
		/// <summary>
		/// Passing false stops Clean(CreateRoleStatement) from matching the server-role check and
		/// calling back here.
		/// </summary>
		static void CleanType(CreateServerRoleStatement statement, bool typeTest)
		{
			if (statement == null)
				return;
			Clean((CreateRoleStatement)statement, false);
		}
		
		/// <summary>
		/// Server-role alters are routed to their own handler first. That handler returns here with
		/// typeTest false, so Name and Action are walked once.
		/// </summary>
		static void CleanType(AlterRoleStatement statement, bool typeTest)
		{
			if (statement == null)
				return;
			if (typeTest == true)
			{
				if (statement.GetType() == typeof(AlterServerRoleStatement) || statement.GetType().IsSubclassOf(typeof(AlterServerRoleStatement)))
				{
					CleanType((AlterServerRoleStatement)statement, true);
					return;
				}
			}
			// Action goes with typeTest true, so the rename, add-member and drop-member handlers
			// below are chosen by its runtime type.
			CleanType((RoleStatement)statement, false);
			CleanType(statement.Action, true);
		}
		
		static void CleanType(AlterServerRoleStatement statement, bool typeTest)
		{
			if (statement == null)
				return;
			CleanType((AlterRoleStatement)statement, false);
		}
		
		/// <summary>
		/// An action of none of the three kinds reaches only the fragment base.
		/// </summary>
		static void CleanType(AlterRoleAction statement, bool typeTest)
		{
			if (statement == null)
				return;
			if (typeTest == true)
			{
				if (statement.GetType() == typeof(RenameAlterRoleAction) || statement.GetType().IsSubclassOf(typeof(RenameAlterRoleAction)))
				{
					CleanType((RenameAlterRoleAction)statement, true);
					return;
				}
				if (statement.GetType() == typeof(AddMemberAlterRoleAction) || statement.GetType().IsSubclassOf(typeof(AddMemberAlterRoleAction)))
				{
					CleanType((AddMemberAlterRoleAction)statement, true);
					return;
				}
				if (statement.GetType() == typeof(DropMemberAlterRoleAction) || statement.GetType().IsSubclassOf(typeof(DropMemberAlterRoleAction)))
				{
					CleanType((DropMemberAlterRoleAction)statement, true);
					return;
				}
			}
			CleanType((TSqlFragment)statement, false);
		}
		
		/// <summary>
		/// NewName is walked after the base step. The add and drop actions below differ only in
		/// walking Member instead.
		/// </summary>
		static void CleanType(RenameAlterRoleAction statement, bool typeTest)
		{
			if (statement == null)
				return;
			CleanType((AlterRoleAction)statement, false);
			CleanType(statement.NewName, true);
		}
		
		static void CleanType(AddMemberAlterRoleAction statement, bool typeTest)
		{
			if (statement == null)
				return;
			CleanType((AlterRoleAction)statement, false);
			CleanType(statement.Member, true);
		}
		
		static void CleanType(DropMemberAlterRoleAction statement, bool typeTest)
		{
			if (statement == null)
				return;
			CleanType((AlterRoleAction)statement, false);
			CleanType(statement.Member, true);
		}
	}
}
