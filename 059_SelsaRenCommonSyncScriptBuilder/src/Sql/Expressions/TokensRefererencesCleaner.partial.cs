using System;
using System.Collections.Generic;
using Microsoft.SqlServer.TransactSql.ScriptDom;


namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	public partial class TokensRefererencesCleaner
	{
		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(CertificateStatementBase statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			if (typeTest)
			{
				// When typeTest is true, the statement is handed to the handler for its most
				// derived known type, and that handler returns here. The check accepts the exact
				// type or any subclass, so a type derived from AlterCertificateStatement is routed
				// the same way.
				if ((statement.GetType() == typeof(AlterCertificateStatement)) || (statement.GetType().IsSubclassOf(typeof(AlterCertificateStatement))))
				{
					Clean((AlterCertificateStatement)statement, true);
					return;
				}
				else if ((statement.GetType() == typeof(CreateCertificateStatement)) || (statement.GetType().IsSubclassOf(typeof(CreateCertificateStatement))))
				{
					Clean((CreateCertificateStatement)statement, true);
					return;
				}
				else if ((statement.GetType() == typeof(BackupCertificateStatement)) || (statement.GetType().IsSubclassOf(typeof(BackupCertificateStatement))))
				{
					// Backup statements use the non-public CleanType overload rather than a public
					// Clean overload. It still routes back through this method with typeTest
					// false.
					CleanType((BackupCertificateStatement)statement, true);
					return;
				}
			}
			
			// This point is reached when typeTest is false, which is how every derived handler
			// calls back in, or when the runtime type matched none of the branches above. In both
			// cases only the members declared on CertificateStatementBase are cleaned. The
			// TSqlStatement overload is called with false so it cleans the base fragment and does
			// not dispatch again on the runtime type.
			CleanType((TSqlStatement)statement, false);
			// Each child is passed with typeTest true, so a child whose runtime type is more
			// derived than the declared member type is routed to its own handler. A null child is
			// skipped by the callee's null check.
			CleanType(statement.Name, true);
			CleanType(statement.PrivateKeyPath, true);
			CleanType(statement.EncryptionPassword, true);
			CleanType(statement.DecryptionPassword, true);
			#endregion
		}


		/// <summary>
		/// Cleans the specified statement.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		public static void Clean(AlterCertificateStatement statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			// The call passes false on purpose. Passing true would send the statement straight
			// back to Clean(AlterCertificateStatement) and recurse without end. The shared
			// certificate members are cleaned first, then the members declared only on this type.
			CleanType((CertificateStatementBase)statement, false);
			// The typeTest argument of this method is never read. The method behaves the same
			// whether it is called from the dispatcher or directly.
			CleanType(statement.AttestedBy, true);
			#endregion
		}


		/// <summary>
		/// Cleans the specified statement.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		public static void Clean(CreateCertificateStatement statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			// This passes false for the same reason as the alter overload: the base method must
			// clean the shared members only and not route the statement back here.
			CleanType((CertificateStatementBase)statement, false);
			CleanType(statement.CertificateSource, true);
			// A null option list is allowed and does nothing. Each option in the list is cleaned
			// on its own.
			CleanEnumerable(statement.CertificateOptions, true);
			CleanType(statement.Owner, true);
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(CertificateOption statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			// Options have no more specific handler here, so they go straight to the TSqlFragment
			// cleaner with false.
			CleanType((TSqlFragment)statement, false);
			CleanType(statement.Value, true);
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanEnumerable(IList<CertificateOption> statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			// The loop runs over the live list and does not change its membership. An empty list
			// leaves everything as it is. A null entry is skipped by the per-item null check.
			foreach (CertificateOption item in statement)
			{
				CleanType(item, true);
			}
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(BackupCertificateStatement statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			// The base members are cleaned first, then File, which only backup statements carry.
			CleanType((CertificateStatementBase)statement, false);
			CleanType(statement.File, true);
			#endregion
		}


		/// <summary>
		/// Cleans the specified statement.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		public static void Clean(CreateContractStatement statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			// A contract has no intermediate base handler, so this goes straight to the
			// TSqlStatement level.
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.Name, true);
			// Message entries are cleaned one at a time. A null list or a null entry is skipped.
			CleanEnumerable(statement.Messages, true);
			CleanType(statement.Owner, true);
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(ContractMessage statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			CleanType((TSqlFragment)statement, false);
			CleanType(statement.Name, true);
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanEnumerable(IList<ContractMessage> statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			foreach (ContractMessage item in statement)
			{
				CleanType(item, true);
			}
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(CredentialStatement statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			if (typeTest)
			{
				// Create is tested before alter. Because each test also accepts subclasses, the
				// first branch that matches wins.
				if ((statement.GetType() == typeof(CreateCredentialStatement)) || (statement.GetType().IsSubclassOf(typeof(CreateCredentialStatement))))
				{
					Clean((CreateCredentialStatement)statement, true);
					return;
				}
				else if ((statement.GetType() == typeof(AlterCredentialStatement)) || (statement.GetType().IsSubclassOf(typeof(AlterCredentialStatement))))
				{
					Clean((AlterCredentialStatement)statement, true);
					return;
				}
			}
			
			// Name, Identity and Secret are the members shared by create and alter credential
			// statements. They are cleaned once here, whichever entry point was used.
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.Name, true);
			CleanType(statement.Identity, true);
			CleanType(statement.Secret, true);
			#endregion
		}


		/// <summary>
		/// Cleans the specified statement.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		public static void Clean(CreateCredentialStatement statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			// The call passes false so the base method cleans the shared credential members
			// without dispatching back to this overload.
			CleanType((CredentialStatement)statement, false);
			CleanType(statement.CryptographicProviderName, true);
			#endregion
		}


		/// <summary>
		/// Cleans the specified statement.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		public static void Clean(AlterCredentialStatement statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			// An alter credential statement adds nothing of its own, so this method only routes to
			// the shared members.
			CleanType((CredentialStatement)statement, false);
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(MessageTypeStatementBase statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			if (typeTest)
			{
				if ((statement.GetType() == typeof(CreateMessageTypeStatement)) || (statement.GetType().IsSubclassOf(typeof(CreateMessageTypeStatement))))
				{
					Clean((CreateMessageTypeStatement)statement, true);
					return;
				}
				else if ((statement.GetType() == typeof(AlterMessageTypeStatement)) || (statement.GetType().IsSubclassOf(typeof(AlterMessageTypeStatement))))
				{
					Clean((AlterMessageTypeStatement)statement, true);
					return;
				}
			}
			
			// The members here are common to create and alter message type statements. Owner is
			// left to the create handler.
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.Name, true);
			CleanType(statement.XmlSchemaCollectionName, true);
			#endregion
		}


		/// <summary>
		/// Cleans the specified statement.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		public static void Clean(CreateMessageTypeStatement statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			// The base members are cleaned first with false so there is no re-dispatch, then
			// Owner, which only exists on create.
			CleanType((MessageTypeStatementBase)statement, false);
			CleanType(statement.Owner, true);
			#endregion
		}


		/// <summary>
		/// Cleans the specified statement.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		public static void Clean(AlterMessageTypeStatement statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			CleanType((MessageTypeStatementBase)statement, false);
			#endregion
		}


		/// <summary>
		/// Cleans the specified statement.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		public static void Clean(CreateAggregateStatement statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			// An aggregate has no base handler in this group. Its parameter list goes through a
			// CleanEnumerable overload that handles a null list.
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.Name, true);
			CleanType(statement.AssemblyName, true);
			CleanEnumerable(statement.Parameters, true);
			CleanType(statement.ReturnType, true);
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(AlterCreateEndpointStatementBase statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			// The create or alter handler calls back with false, so the shared name, affinity and
			// option lists below are cleaned exactly once per statement.
			if (typeTest)
			{
				if ((statement.GetType() == typeof(CreateEndpointStatement)) || (statement.GetType().IsSubclassOf(typeof(CreateEndpointStatement))))
				{
					Clean((CreateEndpointStatement)statement, true);
					return;
				}
				else if ((statement.GetType() == typeof(AlterEndpointStatement)) || (statement.GetType().IsSubclassOf(typeof(AlterEndpointStatement))))
				{
					Clean((AlterEndpointStatement)statement, true);
					return;
				}
			}
			
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.Name, true);
			CleanType(statement.Affinity, true);
			// Protocol and payload options are lists of polymorphic entries. Each entry is
			// dispatched on its own runtime type.
			CleanEnumerable(statement.ProtocolOptions, true);
			CleanEnumerable(statement.PayloadOptions, true);
			#endregion
		}


		/// <summary>
		/// Cleans the specified statement.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		public static void Clean(CreateEndpointStatement statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			// The call passes false so the endpoint base cleaning does not route back here. Owner
			// is specific to create.
			CleanType((AlterCreateEndpointStatementBase)statement, false);
			CleanType(statement.Owner, true);
			#endregion
		}


		/// <summary>
		/// Cleans the specified statement.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		public static void Clean(AlterEndpointStatement statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			CleanType((AlterCreateEndpointStatementBase)statement, false);
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(EndpointAffinity statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			// Affinity has no subtypes handled here. Its Value child is cleaned after the fragment
			// itself.
			CleanType((TSqlFragment)statement, false);
			CleanType(statement.Value, true);
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(EndpointProtocolOption statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			if (typeTest)
			{
				// An option whose runtime type matches none of these five branches falls through
				// and only gets fragment-level cleaning, so any members it adds are left as they
				// are.
				if ((statement.GetType() == typeof(LiteralEndpointProtocolOption)) || (statement.GetType().IsSubclassOf(typeof(LiteralEndpointProtocolOption))))
				{
					CleanType((LiteralEndpointProtocolOption)statement, true);
					return;
				}
				else if ((statement.GetType() == typeof(AuthenticationEndpointProtocolOption)) || (statement.GetType().IsSubclassOf(typeof(AuthenticationEndpointProtocolOption))))
				{
					CleanType((AuthenticationEndpointProtocolOption)statement, true);
					return;
				}
				else if ((statement.GetType() == typeof(PortsEndpointProtocolOption)) || (statement.GetType().IsSubclassOf(typeof(PortsEndpointProtocolOption))))
				{
					CleanType((PortsEndpointProtocolOption)statement, true);
					return;
				}
				else if ((statement.GetType() == typeof(CompressionEndpointProtocolOption)) || (statement.GetType().IsSubclassOf(typeof(CompressionEndpointProtocolOption))))
				{
					CleanType((CompressionEndpointProtocolOption)statement, true);
					return;
				}
				else if ((statement.GetType() == typeof(ListenerIPEndpointProtocolOption)) || (statement.GetType().IsSubclassOf(typeof(ListenerIPEndpointProtocolOption))))
				{
					CleanType((ListenerIPEndpointProtocolOption)statement, true);
					return;
				}
			}
			
			// This is reached directly when typeTest is false, which is how every protocol option
			// subtype handler calls back in after its own checks.
			CleanType((TSqlFragment)statement, false);
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(LiteralEndpointProtocolOption statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			// The base option is cleaned with false so it does not re-dispatch to this overload.
			// After that the literal Value is cleaned.
			CleanType((EndpointProtocolOption)statement, false);
			CleanType(statement.Value, true);
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(AuthenticationEndpointProtocolOption statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			// This subtype has no child members cleaned here, so only the shared option cleaning
			// runs.
			CleanType((EndpointProtocolOption)statement, false);
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(PortsEndpointProtocolOption statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			CleanType((EndpointProtocolOption)statement, false);
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(CompressionEndpointProtocolOption statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			CleanType((EndpointProtocolOption)statement, false);
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(ListenerIPEndpointProtocolOption statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			// After the base option is cleaned, the IPv6 literal and both IPv4 parts are cleaned.
			// Any of them may be null and is then skipped.
			CleanType((EndpointProtocolOption)statement, false);
			CleanType(statement.IPv6, true);
			CleanType(statement.IPv4PartOne, true);
			CleanType(statement.IPv4PartTwo, true);
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(IPv4 statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			// All four octets are cleaned one by one. A null octet is skipped by its own null
			// check.
			CleanType((TSqlFragment)statement, false);
			CleanType(statement.OctetOne, true);
			CleanType(statement.OctetTwo, true);
			CleanType(statement.OctetThree, true);
			CleanType(statement.OctetFour, true);
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanEnumerable(IList<EndpointProtocolOption> statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			foreach (EndpointProtocolOption item in statement)
			{
				CleanType(item, true);
			}
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(PayloadOption statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			if (typeTest)
			{
				// The order follows the subtype list. Because each test also matches subclasses, a
				// type that derives from two listed types would take the earlier branch.
				if ((statement.GetType() == typeof(SoapMethod)) || (statement.GetType().IsSubclassOf(typeof(SoapMethod))))
				{
					CleanType((SoapMethod)statement, true);
					return;
				}
				else if ((statement.GetType() == typeof(EnabledDisabledPayloadOption)) || (statement.GetType().IsSubclassOf(typeof(EnabledDisabledPayloadOption))))
				{
					CleanType((EnabledDisabledPayloadOption)statement, true);
					return;
				}
				else if ((statement.GetType() == typeof(WsdlPayloadOption)) || (statement.GetType().IsSubclassOf(typeof(WsdlPayloadOption))))
				{
					CleanType((WsdlPayloadOption)statement, true);
					return;
				}
				else if ((statement.GetType() == typeof(LoginTypePayloadOption)) || (statement.GetType().IsSubclassOf(typeof(LoginTypePayloadOption))))
				{
					CleanType((LoginTypePayloadOption)statement, true);
					return;
				}
				else if ((statement.GetType() == typeof(LiteralPayloadOption)) || (statement.GetType().IsSubclassOf(typeof(LiteralPayloadOption))))
				{
					CleanType((LiteralPayloadOption)statement, true);
					return;
				}
				else if ((statement.GetType() == typeof(SessionTimeoutPayloadOption)) || (statement.GetType().IsSubclassOf(typeof(SessionTimeoutPayloadOption))))
				{
					CleanType((SessionTimeoutPayloadOption)statement, true);
					return;
				}
				else if ((statement.GetType() == typeof(SchemaPayloadOption)) || (statement.GetType().IsSubclassOf(typeof(SchemaPayloadOption))))
				{
					CleanType((SchemaPayloadOption)statement, true);
					return;
				}
				else if ((statement.GetType() == typeof(CharacterSetPayloadOption)) || (statement.GetType().IsSubclassOf(typeof(CharacterSetPayloadOption))))
				{
					CleanType((CharacterSetPayloadOption)statement, true);
					return;
				}
				else if ((statement.GetType() == typeof(RolePayloadOption)) || (statement.GetType().IsSubclassOf(typeof(RolePayloadOption))))
				{
					CleanType((RolePayloadOption)statement, true);
					return;
				}
				else if ((statement.GetType() == typeof(AuthenticationPayloadOption)) || (statement.GetType().IsSubclassOf(typeof(AuthenticationPayloadOption))))
				{
					CleanType((AuthenticationPayloadOption)statement, true);
					return;
				}
				else if ((statement.GetType() == typeof(EncryptionPayloadOption)) || (statement.GetType().IsSubclassOf(typeof(EncryptionPayloadOption))))
				{
					CleanType((EncryptionPayloadOption)statement, true);
					return;
				}
			}
			
			// Unmatched payload options, and callbacks from the subtype handlers with false, both
			// end up here with fragment-level cleaning only.
			CleanType((TSqlFragment)statement, false);
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(SoapMethod statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			// Alias, Namespace and Name of the SOAP method are cleaned after the shared payload
			// option cleaning.
			CleanType((PayloadOption)statement, false);
			CleanType(statement.Alias, true);
			CleanType(statement.Namespace, true);
			CleanType(statement.Name, true);
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(EnabledDisabledPayloadOption statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			CleanType((PayloadOption)statement, false);
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(WsdlPayloadOption statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			CleanType((PayloadOption)statement, false);
			CleanType(statement.Value, true);
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(LoginTypePayloadOption statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			CleanType((PayloadOption)statement, false);
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(LiteralPayloadOption statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			CleanType((PayloadOption)statement, false);
			CleanType(statement.Value, true);
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(SessionTimeoutPayloadOption statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			CleanType((PayloadOption)statement, false);
			// Timeout is a child fragment of this option and is cleaned after the base option.
			CleanType(statement.Timeout, true);
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(SchemaPayloadOption statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			CleanType((PayloadOption)statement, false);
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(CharacterSetPayloadOption statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			CleanType((PayloadOption)statement, false);
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(RolePayloadOption statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			CleanType((PayloadOption)statement, false);
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(AuthenticationPayloadOption statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			CleanType((PayloadOption)statement, false);
			// Certificate is the only child this option adds. It may be null.
			CleanType(statement.Certificate, true);
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(EncryptionPayloadOption statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			CleanType((PayloadOption)statement, false);
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanEnumerable(IList<PayloadOption> statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			foreach (PayloadOption item in statement)
			{
				CleanType(item, true);
			}
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(SymmetricKeyStatement statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			if (typeTest)
			{
				if ((statement.GetType() == typeof(CreateSymmetricKeyStatement)) || (statement.GetType().IsSubclassOf(typeof(CreateSymmetricKeyStatement))))
				{
					Clean((CreateSymmetricKeyStatement)statement, true);
					return;
				}
				else if ((statement.GetType() == typeof(AlterSymmetricKeyStatement)) || (statement.GetType().IsSubclassOf(typeof(AlterSymmetricKeyStatement))))
				{
					Clean((AlterSymmetricKeyStatement)statement, true);
					return;
				}
			}
			
			// Name and the encrypting mechanisms are shared by create and alter symmetric key
			// statements.
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.Name, true);
			// Each mechanism is cleaned with typeTest true, so the element handler can dispatch on
			// its runtime type.
			CleanEnumerable(statement.EncryptingMechanisms, true);
			#endregion
		}


		/// <summary>
		/// Cleans the specified statement.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		public static void Clean(CreateSymmetricKeyStatement statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			CleanType((SymmetricKeyStatement)statement, false);
			// Key options, Provider and Owner exist only on the create statement. They are cleaned
			// after the shared members.
			CleanEnumerable(statement.KeyOptions, true);
			CleanType(statement.Provider, true);
			CleanType(statement.Owner, true);
			#endregion
		}


		/// <summary>
		/// Cleans the specified statement.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		public static void Clean(AlterSymmetricKeyStatement statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			CleanType((SymmetricKeyStatement)statement, false);
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanEnumerable(IList<CryptoMechanism> statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			foreach (CryptoMechanism item in statement)
			{
				// The element overload called here is defined in another part of this class. A
				// null element is passed through to it as it is.
				CleanType(item, true);
			}
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(FullTextCatalogStatement statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			if (typeTest)
			{
				if ((statement.GetType() == typeof(CreateFullTextCatalogStatement)) || (statement.GetType().IsSubclassOf(typeof(CreateFullTextCatalogStatement))))
				{
					Clean((CreateFullTextCatalogStatement)statement, true);
					return;
				}
				else if ((statement.GetType() == typeof(AlterFullTextCatalogStatement)) || (statement.GetType().IsSubclassOf(typeof(AlterFullTextCatalogStatement))))
				{
					Clean((AlterFullTextCatalogStatement)statement, true);
					return;
				}
			}
			
			// The catalog Name and Options list are shared by both the create and alter forms.
			CleanType((TSqlStatement)statement, false);
			CleanType(statement.Name, true);
			CleanEnumerable(statement.Options, true);
			#endregion
		}


		/// <summary>
		/// Cleans the specified statement.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		public static void Clean(CreateFullTextCatalogStatement statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			CleanType((FullTextCatalogStatement)statement, false);
			// FileGroup, Path and Owner are create-only members. They are cleaned after the base
			// members with false.
			CleanType(statement.FileGroup, true);
			CleanType(statement.Path, true);
			CleanType(statement.Owner, true);
			#endregion
		}


		/// <summary>
		/// Cleans the specified statement.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		public static void Clean(AlterFullTextCatalogStatement statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			CleanType((FullTextCatalogStatement)statement, false);
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(FullTextCatalogOption statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			if (typeTest)
			{
				// OnOffFullTextCatalogOption is the only subtype routed here. Any other option
				// gets fragment-level cleaning only.
				if ((statement.GetType() == typeof(OnOffFullTextCatalogOption)) || (statement.GetType().IsSubclassOf(typeof(OnOffFullTextCatalogOption))))
				{
					CleanType((OnOffFullTextCatalogOption)statement, true);
					return;
				}
			}
			
			CleanType((TSqlFragment)statement, false);
			#endregion
		}


		/// <summary>
		/// Cleans the type.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="typeTest">if set to <c>true</c> [type test].</param>
		static void CleanType(OnOffFullTextCatalogOption statement, Boolean typeTest)
		{
			#region
			
			if (statement == null)
			{
				return;
			}
			
			// The subtype adds no cleaned members, so it only calls back to the base option
			// cleaning with false.
			CleanType((FullTextCatalogOption)statement, false);
			#endregion
		}
	}
}
