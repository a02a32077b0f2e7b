/*
 * Walks ScriptDom syntax trees and hands each node and its child nodes to cleaning overloads. It
 * covers DROP statements for unowned objects, CREATE and ALTER USER statements, principal options,
 * CREATE STATISTICS statements and statistics options. Each family follows one scheme: an entry
 * overload called with typeTest true checks the runtime type and forwards the node to the overload
 * for the matching subtype. That subtype overload calls back into its base overload with typeTest
 * false, then cleans only the members it declares itself. The false flag stops the base from
 * dispatching again, so a node is cleaned once per call and the calls do not loop. A null node or
 * null list ends the walk at that point with no effect.
 */
using System.Collections.Generic;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	/// <summary>
	/// Removes all references on tokent etc... to
	/// enable ease compare objects
	/// </summary>
	public partial class TokensRefererencesCleaner
	{
		/// <summary>
		/// Entry for every drop statement on an unowned object. With typeTest true it sends the
		/// node to its subtype overload. With false, or when no listed subtype matches, it cleans
		/// the statement part and the Name.
		/// </summary>
		private static void CleanType(DropUnownedObjectStatement statement, bool typeTest)
		{

			// A null node is ignored, so callers can pass optional child nodes without checking
			// them first.
			if (statement == null)
				return;

			// Dispatch only when asked; the subtype overloads call in with false, so control does
			// not bounce back to them.
			if (typeTest)
			{
				// A branch matches the exact type or any type derived from it. Checks run top to
				// bottom and the first match wins.
				if (statement.GetType() == typeof(DropServerRoleStatement)
					||
					statement.GetType().IsSubclassOf(typeof(DropServerRoleStatement)))
				{
					// Example: a DropServerRoleStatement passed in with true goes to its overload.
					// That overload calls this method with false, so the second call skips this
					// block, cleans the statement part and Name, and returns.
					CleanType((DropServerRoleStatement)statement, true);
					// Without this return the node would be cleaned twice: once through the
					// subtype overload and again by the fall-through below.
					return;
				}

				if (statement.GetType() == typeof(DropPartitionFunctionStatement)
					||
		  statement.GetType().IsSubclassOf(typeof(DropPartitionFunctionStatement)))
				{
					CleanType((DropPartitionFunctionStatement)statement, true);
					return;
				}

				if (statement.GetType() == typeof(DropPartitionSchemeStatement)
				   ||
				   statement.GetType().IsSubclassOf(typeof(DropPartitionSchemeStatement)))
				{
					CleanType((DropPartitionSchemeStatement)statement, true);
					return;
				}

				if (statement.GetType() == typeof(DropApplicationRoleStatement)
					||
					statement.GetType().IsSubclassOf(typeof(DropApplicationRoleStatement)))
				{
					CleanType((DropApplicationRoleStatement)statement, true);
					return;
				}

				if (statement.GetType() == typeof(DropFullTextCatalogStatement)
					||
					statement.GetType().IsSubclassOf(typeof(DropFullTextCatalogStatement)))
				{
					CleanType((DropFullTextCatalogStatement)statement, true);
					return;
				}

				if (statement.GetType() == typeof(DropLoginStatement)
					||
					statement.GetType().IsSubclassOf(typeof(DropLoginStatement)))
				{
					CleanType((DropLoginStatement)statement, true);
					return;
				}

				if (statement.GetType() == typeof(DropRoleStatement)
					||
					statement.GetType().IsSubclassOf(typeof(DropRoleStatement)))
				{
					CleanType((DropRoleStatement)statement, true);
					return;
				}

				if (statement.GetType() == typeof(DropUserStatement)
					||
					statement.GetType().IsSubclassOf(typeof(DropUserStatement)))
				{
					CleanType((DropUserStatement)statement, true);
					return;
				}

				if (statement.GetType() == typeof(DropSymmetricKeyStatement)
					||
					statement.GetType().IsSubclassOf(typeof(DropSymmetricKeyStatement)))
				{
					CleanType((DropSymmetricKeyStatement)statement, true);
					return;
				}

				if (statement.GetType() == typeof(DropAsymmetricKeyStatement)
					||
					statement.GetType().IsSubclassOf(typeof(DropAsymmetricKeyStatement)))
				{
					CleanType((DropAsymmetricKeyStatement)statement, true);
					return;
				}

				if (statement.GetType() == typeof(DropCertificateStatement)
					||
					statement.GetType().IsSubclassOf(typeof(DropCertificateStatement)))
				{
					CleanType((DropCertificateStatement)statement, true);
					return;
				}

				if (statement.GetType() == typeof(DropCredentialStatement)
					||
					statement.GetType().IsSubclassOf(typeof(DropCredentialStatement)))
				{
					CleanType((DropCredentialStatement)statement, true);
					return;
				}

				if (statement.GetType() == typeof(DropSearchPropertyListStatement)
					||
					statement.GetType().IsSubclassOf(typeof(DropSearchPropertyListStatement)))
				{
					CleanType((DropSearchPropertyListStatement)statement, true);
					return;
				}

				if (statement.GetType() == typeof(DropContractStatement)
					||
					statement.GetType().IsSubclassOf(typeof(DropContractStatement)))
				{
					CleanType((DropContractStatement)statement, true);
					return;
				}

				if (statement.GetType() == typeof(DropEndpointStatement)
					||
					statement.GetType().IsSubclassOf(typeof(DropEndpointStatement)))
				{
					CleanType((DropEndpointStatement)statement, true);
					return;
				}

				if (statement.GetType() == typeof(DropMessageTypeStatement)
					||
					statement.GetType().IsSubclassOf(typeof(DropMessageTypeStatement)))
				{
					CleanType((DropMessageTypeStatement)statement, true);
					return;
				}

				if (statement.GetType() == typeof(DropRemoteServiceBindingStatement)
					||
					statement.GetType().IsSubclassOf(typeof(DropRemoteServiceBindingStatement)))
				{
					CleanType((DropRemoteServiceBindingStatement)statement, true);
					return;
				}

				if (statement.GetType() == typeof(DropRouteStatement)
					||
					statement.GetType().IsSubclassOf(typeof(DropRouteStatement)))
				{
					CleanType((DropRouteStatement)statement, true);
					return;
				}

				if (statement.GetType() == typeof(DropServiceStatement)
					||
					statement.GetType().IsSubclassOf(typeof(DropServiceStatement)))
				{
					CleanType((DropServiceStatement)statement, true);
					return;
				}

				if (statement.GetType() == typeof(DropDatabaseAuditSpecificationStatement)
					||
					statement.GetType().IsSubclassOf(typeof(DropDatabaseAuditSpecificationStatement)))
				{
					CleanType((DropDatabaseAuditSpecificationStatement)statement, true);
					return;
				}

				if (statement.GetType() == typeof(DropServerAuditSpecificationStatement)
					||
					statement.GetType().IsSubclassOf(typeof(DropServerAuditSpecificationStatement)))
				{
					CleanType((DropServerAuditSpecificationStatement)statement, true);
					return;
				}

				if (statement.GetType() == typeof(DropServerAuditStatement)
					||
					statement.GetType().IsSubclassOf(typeof(DropServerAuditStatement)))
				{
					CleanType((DropServerAuditStatement)statement, true);
					return;
				}

				if (statement.GetType() == typeof(DropResourcePoolStatement)
					||
					statement.GetType().IsSubclassOf(typeof(DropResourcePoolStatement)))
				{
					CleanType((DropResourcePoolStatement)statement, true);
					return;
				}

				if (statement.GetType() == typeof(DropWorkloadGroupStatement)
					||
					statement.GetType().IsSubclassOf(typeof(DropWorkloadGroupStatement)))
				{
					CleanType((DropWorkloadGroupStatement)statement, true);
					return;
				}

				if (statement.GetType() == typeof(DropBrokerPriorityStatement)
					||
					statement.GetType().IsSubclassOf(typeof(DropBrokerPriorityStatement)))
				{
					CleanType((DropBrokerPriorityStatement)statement, true);
					return;
				}

				if (statement.GetType() == typeof(DropFullTextStopListStatement)
					||
					statement.GetType().IsSubclassOf(typeof(DropFullTextStopListStatement)))
				{
					CleanType((DropFullTextStopListStatement)statement, true);
					return;
				}

				if (statement.GetType() == typeof(DropCryptographicProviderStatement)
					||
					statement.GetType().IsSubclassOf(typeof(DropCryptographicProviderStatement)))
				{
					CleanType((DropCryptographicProviderStatement)statement, true);
					return;
				}

				if (statement.GetType() == typeof(DropEventSessionStatement)
					||
					statement.GetType().IsSubclassOf(typeof(DropEventSessionStatement)))
				{
					CleanType((DropEventSessionStatement)statement, true);
					return;
				}

				if (statement.GetType() == typeof(DropAvailabilityGroupStatement)
					||
					statement.GetType().IsSubclassOf(typeof(DropAvailabilityGroupStatement)))
				{
					CleanType((DropAvailabilityGroupStatement)statement, true);
					return;
				}

				// A drop statement whose runtime type matches none of these checks still gets the
				// generic cleaning below, which covers only the statement part and Name.
				if (statement.GetType() == typeof(DropFederationStatement)
					||
					statement.GetType().IsSubclassOf(typeof(DropFederationStatement)))
				{
					CleanType((DropFederationStatement)statement, true);
					return;
				}
			}

			// The cast picks the TSqlStatement overload by static type. Passing false keeps that
			// overload from dispatching on the runtime type back into this family.
			CleanType((TSqlStatement)statement, false);

			// Name is the member DropUnownedObjectStatement itself declares. It is cleaned with
			// typeTest true so its own overload can dispatch on its runtime type.
			CleanType(statement.Name, true);
		}

		/// <summary>
		/// The drop subtype overloads have no members of their own to clean here. Each one hands
		/// the node back to the base with false, so the fields shared by every drop statement are
		/// cleaned once.
		/// </summary>
		private static void CleanType(DropServerRoleStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			// Passing true here would rerun the type checks, match this same type again and
			// recurse until the stack overflows.
			CleanType((DropUnownedObjectStatement)statement, false);
		}

		private static void CleanType(DropPartitionFunctionStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((DropUnownedObjectStatement)statement, false);
		}

		private static void CleanType(DropPartitionSchemeStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((DropUnownedObjectStatement)statement, false);
		}

		private static void CleanType(DropApplicationRoleStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((DropUnownedObjectStatement)statement, false);
		}

		private static void CleanType(DropFullTextCatalogStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((DropUnownedObjectStatement)statement, false);
		}

		private static void CleanType(DropLoginStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((DropUnownedObjectStatement)statement, false);
		}

		private static void CleanType(DropRoleStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((DropUnownedObjectStatement)statement, false);
		}

		private static void CleanType(DropUserStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((DropUnownedObjectStatement)statement, false);
		}

		private static void CleanType(DropSymmetricKeyStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((DropUnownedObjectStatement)statement, false);
		}

		private static void CleanType(DropAsymmetricKeyStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((DropUnownedObjectStatement)statement, false);
		}

		private static void CleanType(DropCertificateStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((DropUnownedObjectStatement)statement, false);
		}

		private static void CleanType(DropCredentialStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((DropUnownedObjectStatement)statement, false);
		}

		private static void CleanType(DropSearchPropertyListStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((DropUnownedObjectStatement)statement, false);
		}

		private static void CleanType(DropContractStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((DropUnownedObjectStatement)statement, false);
		}

		private static void CleanType(DropEndpointStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((DropUnownedObjectStatement)statement, false);
		}

		private static void CleanType(DropMessageTypeStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((DropUnownedObjectStatement)statement, false);
		}

		private static void CleanType(DropRemoteServiceBindingStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((DropUnownedObjectStatement)statement, false);
		}

		private static void CleanType(DropRouteStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((DropUnownedObjectStatement)statement, false);
		}

		private static void CleanType(DropServiceStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((DropUnownedObjectStatement)statement, false);
		}

		private static void CleanType(DropDatabaseAuditSpecificationStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((DropUnownedObjectStatement)statement, false);
		}

		private static void CleanType(DropServerAuditSpecificationStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((DropUnownedObjectStatement)statement, false);
		}

		private static void CleanType(DropServerAuditStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((DropUnownedObjectStatement)statement, false);
		}

		private static void CleanType(DropResourcePoolStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((DropUnownedObjectStatement)statement, false);
		}

		private static void CleanType(DropWorkloadGroupStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((DropUnownedObjectStatement)statement, false);
		}

		private static void CleanType(DropBrokerPriorityStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((DropUnownedObjectStatement)statement, false);
		}

		private static void CleanType(DropFullTextStopListStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((DropUnownedObjectStatement)statement, false);
		}


		private static void CleanType(DropCryptographicProviderStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((DropUnownedObjectStatement)statement, false);
		}

		private static void CleanType(DropEventSessionStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((DropUnownedObjectStatement)statement, false);
		}

		private static void CleanType(DropAvailabilityGroupStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((DropUnownedObjectStatement)statement, false);
		}

		/// <summary>
		/// Every type added to the dispatch list above needs an overload like this one. Without it,
		/// the cast in the dispatch branch would resolve to the DropUnownedObjectStatement overload
		/// with true, match the same branch again and recurse without end.
		/// </summary>
		private static void CleanType(DropFederationStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((DropUnownedObjectStatement)statement, false);
		}

		/// <summary>
		/// Shared base for CREATE USER and ALTER USER. With typeTest true it routes to the public
		/// Clean methods. Otherwise it cleans the statement part, the Name and each entry of
		/// UserOptions.
		/// </summary>
		private static void CleanType(UserStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			// Same guard as in the drop family: the Clean methods call back with false, which
			// skips this block.
			if (typeTest)
			{

				// Here the subtype handlers are the public Clean methods, not private CleanType
				// overloads. A new subtype branch must route to a method that calls back with
				// false.
				if (statement.GetType() == typeof(CreateUserStatement)
					||
					statement.GetType().IsSubclassOf(typeof(CreateUserStatement)))
				{
					Clean((CreateUserStatement)statement, true);
					return;
				}

				if (statement.GetType() == typeof(AlterUserStatement)
					||
					statement.GetType().IsSubclassOf(typeof(AlterUserStatement)))
				{
					Clean((AlterUserStatement)statement, true);
					return;
				}
			}

			CleanType((TSqlStatement)statement, false);

			CleanType(statement.Name, true);

			// UserOptions goes through the list overload further down, which skips a null list and
			// dispatches each PrincipalOption by its runtime type.
			CleanEnumerable(statement.UserOptions, true);
		}

		/// <summary>
		/// Cleans the shared user fields through the base with false, then the login option that
		/// only CREATE USER carries.
		/// </summary>
		static public void Clean(CreateUserStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((UserStatement)statement, false);

			CleanType(statement.UserLoginOption, true);
		}

		/// <summary>
		/// Cleans the fragment part of the login option first, then its Identifier.
		/// </summary>
		static private void CleanType(UserLoginOption statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((TSqlFragment)statement, false);

			CleanType(statement.Identifier, true);
		}

		/// <summary>
		/// ALTER USER adds no members here, so the base call alone covers it.
		/// </summary>
		static public void Clean(AlterUserStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((UserStatement)statement, false);
		}

		/// <summary>
		/// Dispatch entry for on/off, literal, identifier and password principal options. An option
		/// of any other runtime type, or a call with false, gets only fragment cleaning.
		/// </summary>
		static private void CleanType(PrincipalOption statement, bool typeTest)
		{

			if (statement == null)
				return;

			if (typeTest)
			{
				if (statement.GetType() == typeof(OnOffPrincipalOption)
					||
					statement.GetType().IsSubclassOf(typeof(OnOffPrincipalOption)))
				{
					CleanType((OnOffPrincipalOption)statement, true);
					return;
				}

				if (statement.GetType() == typeof(LiteralPrincipalOption)
					||
					statement.GetType().IsSubclassOf(typeof(LiteralPrincipalOption)))
				{
					CleanType((LiteralPrincipalOption)statement, true);
					return;
				}

				if (statement.GetType() == typeof(IdentifierPrincipalOption)
					||
					statement.GetType().IsSubclassOf(typeof(IdentifierPrincipalOption)))
				{
					CleanType((IdentifierPrincipalOption)statement, true);
					return;
				}

				if (statement.GetType() == typeof(PasswordAlterPrincipalOption)
					||
					statement.GetType().IsSubclassOf(typeof(PasswordAlterPrincipalOption)))
				{
					CleanType((PasswordAlterPrincipalOption)statement, true);
					return;
				}
			}

			// Fragment part shared by all principal options. It is reached both by fall-through
			// and from each subtype overload calling with false.
			CleanType((TSqlFragment)statement, false);
		}

		/// <summary>
		/// On/off options have no child node beyond the base part.
		/// </summary>
		static private void CleanType(OnOffPrincipalOption statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((PrincipalOption)statement, false);
		}

		static private void CleanType(LiteralPrincipalOption statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((PrincipalOption)statement, false);

			CleanType(statement.Value, true);
		}

		static private void CleanType(IdentifierPrincipalOption statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((PrincipalOption)statement, false);

			CleanType(statement.Identifier, true);
		}

		/// <summary>
		/// Runs the base part first, then the new password value and the old password value in
		/// turn, each with dispatch on.
		/// </summary>
		static private void CleanType(PasswordAlterPrincipalOption statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((PrincipalOption)statement, false);

			CleanType(statement.Password, true);
			CleanType(statement.OldPassword, true);
		}

		/// <summary>
		/// Cleans a list of principal options in order. A null list is skipped, and a null element
		/// is ignored by the element overload's null check. Example: for [on/off option, null,
		/// identifier option], the first goes through the on/off overload, the null returns at
		/// once, and the third is cleaned together with its Identifier.
		/// </summary>
		static private void CleanEnumerable(IList<PrincipalOption> statement, bool typeTest)
		{

			if (statement == null)
				return;

			foreach (PrincipalOption l_element in statement)
			{
				CleanType(l_element, true);
			}
		}

		/// <summary>
		/// Cleans a CREATE STATISTICS statement in this order: the statement part, then Name and
		/// OnName, each entry of Columns, each entry of StatisticsOptions, and last the filter
		/// predicate.
		/// </summary>
		static private void CleanType(CreateStatisticsStatement statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((TSqlStatement)statement, false);

			CleanType(statement.Name, true);
			CleanType(statement.OnName, true);

			CleanEnumerable(statement.Columns, true);

			CleanEnumerable(statement.StatisticsOptions, true);

			CleanType(statement.FilterPredicate, true);
		}

		/// <summary>
		/// Dispatches a statistics option to the resample, on/off or literal overload. Any other
		/// option type gets only fragment cleaning.
		/// </summary>
		static private void CleanType(StatisticsOption statement, bool typeTest)
		{

			if (statement == null)
				return;

			if (typeTest)
			{

				if (statement.GetType() == typeof(ResampleStatisticsOption)
					||
					statement.GetType().IsSubclassOf(typeof(ResampleStatisticsOption)))
				{
					CleanType((ResampleStatisticsOption)statement, true);
					return;
				}

				if (statement.GetType() == typeof(OnOffStatisticsOption)
					||
					statement.GetType().IsSubclassOf(typeof(OnOffStatisticsOption)))
				{
					CleanType((OnOffStatisticsOption)statement, true);
					return;
				}

				if (statement.GetType() == typeof(LiteralStatisticsOption)
					||
					statement.GetType().IsSubclassOf(typeof(LiteralStatisticsOption)))
				{
					CleanType((LiteralStatisticsOption)statement, true);
					return;
				}
			}

			CleanType((TSqlFragment)statement, false);
		}

		/// <summary>
		/// Resample options also carry partition ranges, which are cleaned one by one after the
		/// base part.
		/// </summary>
		static private void CleanType(ResampleStatisticsOption statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((StatisticsOption)statement, false);

			CleanEnumerable(statement.Partitions, true);
		}

		/// <summary>
		/// A partition range is cleaned as a plain fragment, then its From and To bounds.
		/// </summary>
		static private void CleanType(StatisticsPartitionRange statement, bool typeTest)
		{

			if (statement == null)
				return;

			CleanType((TSqlFragment)statement, false);

			// Both bounds are passed with typeTest true, so each one's overload can choose by
			// runtime type.
			CleanType(statement.From, true);
			CleanType(statement.To, true);
		}
	}
}
