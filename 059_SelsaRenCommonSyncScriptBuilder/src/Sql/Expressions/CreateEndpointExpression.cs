/*
 * Models a parsed CREATE ENDPOINT statement as a sync-script expression and turns it into ALTER
 * ENDPOINT or DROP ENDPOINT fragments. With no earlier version, the alter path builds one ALTER
 * that repeats the endpoint's type, protocol, state and both option lists. Given an older
 * expression, it compares state, protocol options and payload options and keeps only what differs,
 * returning null when nothing differs. Options are compared by testing each pair against the
 * concrete ScriptDom option classes through one generic helper. SOAP payloads instead go through a
 * nested handler that pairs web methods by alias and namespace and writes ADD, ALTER or DROP
 * method clauses onto the shared ALTER statement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    /// <summary>
    /// Expression for a server-level endpoint object, registered with the base as
    /// ObjectType.Endpoint.
    /// </summary>
    internal class CreateEndpointExpression : BaseExpression
    {
        #region Fields

        /// <summary>
        /// The same statement passed to the base, kept here with its concrete type so the builders
        /// can read endpoint members without casting.
        /// </summary>
        private readonly CreateEndpointStatement m_statement;

        #endregion

        #region Properties

        /// <summary>
        /// Both flags return false, marking generated ALTER and DROP ENDPOINT statements as not
        /// allowed inside a transaction.
        /// </summary>
        public override bool AlterAllowsTransaction
        {
            get { return false; }
        }

        public override bool DropAllowsTransaction
        {
            get { return false; }
        }

        #endregion

        #region Constructors

        public CreateEndpointExpression(CreateEndpointStatement statement, ServerLevelName qualifiedName)
		    : base(statement, qualifiedName, ObjectType.Endpoint)
        {
            m_statement = statement;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Full restatement: starts an ALTER for the same name, copies type, protocol and state,
        /// then appends this statement's protocol and payload options.
        /// </summary>
        protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
        {
            var alterEndpoint = AlterEndpointExpression.CreateAlterStatement(m_statement.Name);
            alterEndpoint.EndpointType = m_statement.EndpointType;
            alterEndpoint.Protocol = m_statement.Protocol;
            alterEndpoint.State = m_statement.State;

            AddToList(alterEndpoint.ProtocolOptions, m_statement.ProtocolOptions);
            AddToList(alterEndpoint.PayloadOptions, m_statement.PayloadOptions);
            return new[] { alterEndpoint };
        }

        /// <summary>
        /// Diff against an earlier version. It produces one ALTER carrying only changed parts, or
        /// null when state and both option lists match.
        /// </summary>
        protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
        {
            EndpointState? state = null;
            // Assumes the old expression wraps a CreateEndpointStatement; any other statement type
            // makes this cast throw InvalidCastException.
            var oldAlterEndpoint = (CreateEndpointStatement)oldExpression.OriginalStatement;
            // State is kept only when it differs, so an unchanged STATE clause is left out of the
            // ALTER.
            if (oldAlterEndpoint.State != m_statement.State)
            {
                state = m_statement.State;
            }
            var alterEndpoint = AlterEndpointExpression.CreateAlterStatement(m_statement.Name);

            AddChanges(sqlGenerator, oldAlterEndpoint.ProtocolOptions, m_statement.ProtocolOptions, alterEndpoint.ProtocolOptions);

            // The old endpoint type decides whether payload options go through the SOAP handler or
            // the generic keyed comparison.
            AddChanges(sqlGenerator, oldAlterEndpoint.EndpointType, oldAlterEndpoint.PayloadOptions, m_statement.PayloadOptions, alterEndpoint);

            // Null means no ALTER is needed: state unchanged and neither option list received an
            // entry.
            if (!state.HasValue && alterEndpoint.ProtocolOptions.Count == 0 && alterEndpoint.PayloadOptions.Count == 0)
            {
                return null;
            }
            if (state.HasValue)
            {
                alterEndpoint.State = state.Value;
            }
            // Protocol and endpoint type are set only when their option lists got entries. For
            // example, if only a payload option changed, Protocol stays unset and only
            // EndpointType is copied.
            if (alterEndpoint.ProtocolOptions.Count > 0)
            {
                alterEndpoint.Protocol = m_statement.Protocol;
            }
            if (alterEndpoint.PayloadOptions.Count > 0)
            {
                alterEndpoint.EndpointType = m_statement.EndpointType;
            }

            return new[] { alterEndpoint };
        }

        /// <summary>
        /// Drops by name only; no other member of the statement is needed.
        /// </summary>
        protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            var dropEndpoint = new DropEndpointStatement { Name = m_statement.Name };
            var dropExpression = dropEndpoint;
            return new[] { dropExpression };
        }

        /// <summary>
        /// Adds payload differences to the ALTER. SOAP endpoints use SoapValuesHandler, which can
        /// emit per-method ADD/ALTER/DROP; other types use a comparison keyed by option Kind.
        /// </summary>
        internal static void AddChanges(ISqlGenerator sqlGenerator, EndpointType endpointType,
            IList<PayloadOption> oldStatement, IList<PayloadOption> statement, AlterEndpointStatement alterStatement)
        {
            if (endpointType == EndpointType.Soap)
            {
                var valuesHandler = new SoapValuesHandler(sqlGenerator, alterStatement);
                SelectChanges(oldStatement, statement, valuesHandler);
            }
            else
            {
                // Options are keyed by Kind. The predicate is true when at least one old entry
                // compares equal to the new option under IsEndpointPayloadOptionChanged.
                AddChangedOrNewToList(oldStatement, statement, alterStatement.PayloadOptions, (i, v) => v.Kind, (oldValues, option) => oldValues.Any(oldValue => !IsEndpointPayloadOptionChanged(sqlGenerator, oldValue.Entry,
                        option.Entry)), null);
            }
        }

        /// <summary>
        /// Same keyed comparison for protocol options, writing results into destList.
        /// </summary>
        internal static void AddChanges(ISqlGenerator sqlGenerator, IList<EndpointProtocolOption> list1, IList<EndpointProtocolOption> list2, IList<EndpointProtocolOption> destList)
        {
            // Predicate is true when some old protocol option with any key compares equal to the
            // new one.
            AddChangedOrNewToList(list1, list2, destList, (i, v) => v.Kind,
                (oldValues, option) => oldValues.Any(oldValue => !IsEndpointProtocolOptionChanged(sqlGenerator, oldValue.Entry, option.Entry)), null);
        }

        /// <summary>
        /// Tries each known protocol option class in turn and stops at the first that reports a
        /// change. If both values belong to a class not listed here, the result is false. Example:
        /// old Compression enabled, new Compression disabled gives true at the second check.
        /// </summary>
        private static bool IsEndpointProtocolOptionChanged(ISqlGenerator sqlGenerator,
            EndpointProtocolOption oldValue, EndpointProtocolOption newValue)
        {
            if (IsOptionChanged<EndpointProtocolOption, AuthenticationEndpointProtocolOption>(sqlGenerator, oldValue, newValue, (s, o, n) => o.AuthenticationTypes == n.AuthenticationTypes))
            {
                return true;
            }
            if (IsOptionChanged<EndpointProtocolOption, CompressionEndpointProtocolOption>(sqlGenerator, oldValue, newValue, (s, o, n) => o.IsEnabled == n.IsEnabled))
            {
                return true;
            }
            if (IsOptionChanged<EndpointProtocolOption, ListenerIPEndpointProtocolOption>(sqlGenerator, oldValue, newValue, ValuesEqual))
            {
                return true;
            }
            if (IsOptionChanged<EndpointProtocolOption, LiteralEndpointProtocolOption>(sqlGenerator, oldValue, newValue, (s, o, n) => ValuesEqual(sqlGenerator, o.Value, n.Value)))
            {
                return true;
            }
            if (IsOptionChanged<EndpointProtocolOption, PortsEndpointProtocolOption>(sqlGenerator, oldValue, newValue, (s, o, n) => o.PortTypes == n.PortTypes))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Type test for one option class T. Neither value is a T: false, so the next class can be
        /// tried. Only one is a T: true, since the kinds differ. Both are a T: changed when
        /// valuesEqual returns false.
        /// </summary>
        private static bool IsOptionChanged<ST, T>(ISqlGenerator sqlGenerator, ST oldValue, ST newValue, Func<ISqlGenerator, T, T, bool> valuesEqual)
            where T: class, ST
            where ST: class
        {
            var oldTypedValue = oldValue as T;
            var newTypedValue = newValue as T;
            if (oldTypedValue == null)
            {
                if (newTypedValue != null)
                {
                    return true;
                }
                return false;
            }
            if (newTypedValue == null)
            {
                return true;
            }
            return !valuesEqual(sqlGenerator, oldTypedValue, newTypedValue);
        }

        /// <summary>
        /// Listener IP addresses match when the ALL flag, the IPv6 value and both IPv4 parts all
        /// match.
        /// </summary>
        private static bool ValuesEqual(ISqlGenerator sqlGenerator,
            ListenerIPEndpointProtocolOption val1, ListenerIPEndpointProtocolOption val2)
        {
            return val1.IsAll == val2.IsAll &&
            ValuesEqual(sqlGenerator, val1.IPv6, val2.IPv6) &&
            ValuesEqual(val1.IPv4PartOne, val2.IPv4PartOne) &&
            ValuesEqual(val1.IPv4PartTwo, val2.IPv4PartTwo);
        }

        /// <summary>
        /// Null-aware: two nulls are equal, one null is not. Otherwise all four octets must match.
        /// </summary>
        private static bool ValuesEqual(IPv4 val1, IPv4 val2)
        {
            if (val1 == null)
            {
                return val2 == null;
            }
            if (val2 == null)
            {
                return false;
            }
            return OctetsEqual(val1.OctetOne, val2.OctetOne) && OctetsEqual(val1.OctetTwo, val2.OctetTwo)
                   && OctetsEqual(val1.OctetThree, val2.OctetThree) && OctetsEqual(val1.OctetFour, val2.OctetFour);
        }

        /// <summary>
        /// Octets compare by their literal text, so two spellings of the same number, such as 010
        /// and 10, count as different.
        /// </summary>
        private static bool OctetsEqual(Literal octet1, Literal octet2)
        {
            if (octet1 == null)
            {
                return octet2 == null;
            }
            return octet2 != null && octet1.Value == octet2.Value;
        }

        /// <summary>
        /// Same first-difference scan as for protocol options, over the payload option classes. A
        /// pair of values of an unlisted class compares as unchanged.
        /// </summary>
        private static bool IsEndpointPayloadOptionChanged(ISqlGenerator sqlGenerator, PayloadOption oldValue, PayloadOption newValue)
        {
            if (IsOptionChanged<PayloadOption, AuthenticationPayloadOption>(sqlGenerator, oldValue, newValue, ValuesEqual))
            {
                return true;
            }
            if (IsOptionChanged<PayloadOption, CharacterSetPayloadOption>(sqlGenerator, oldValue, newValue, (s, o, n) => o.IsSql == n.IsSql))
            {
                return true;
            }
            if (IsOptionChanged<PayloadOption, EnabledDisabledPayloadOption>(sqlGenerator, oldValue, newValue, (s, o, n) => o.IsEnabled == n.IsEnabled))
            {
                return true;
            }
            if (IsOptionChanged<PayloadOption, EncryptionPayloadOption>(sqlGenerator, oldValue, newValue, ValuesEqual))
            {
                return true;
            }
            if (IsOptionChanged<PayloadOption, LiteralPayloadOption>(sqlGenerator, oldValue, newValue, (s, o, n) => ValuesEqual(s, o.Value, n.Value)))
            {
                return true;
            }
            if (IsOptionChanged<PayloadOption, LoginTypePayloadOption>(sqlGenerator, oldValue, newValue, (s, o, n) => o.IsWindows == n.IsWindows))
            {
                return true;
            }
            if (IsOptionChanged<PayloadOption, RolePayloadOption>(sqlGenerator, oldValue, newValue, (s, o, n) => o.Role == n.Role))
            {
                return true;
            }
            if (IsOptionChanged<PayloadOption, SchemaPayloadOption>(sqlGenerator, oldValue, newValue, (s, o, n) => o.IsStandard == n.IsStandard))
            {
                return true;
            }
            // Session timeout matches only when both the NEVER flag and the timeout literal agree.
            if (IsOptionChanged<PayloadOption, SessionTimeoutPayloadOption>(sqlGenerator, oldValue, newValue, (s, o, n) => o.IsNever == n.IsNever && ValuesEqual(s, o.Timeout, n.Timeout)))
            {
                return true;
            }
            // SoapMethod equality includes Action as well as name, alias, namespace, format and
            // schema.
            if (IsOptionChanged<PayloadOption, SoapMethod>(sqlGenerator, oldValue, newValue, ValuesEqual))
            {
                return true;
            }
            // WSDL matches when both the NONE flag and the literal value agree.
            if (IsOptionChanged<PayloadOption, WsdlPayloadOption>(sqlGenerator, oldValue, newValue, (s, o, n) => o.IsNone == n.IsNone && ValuesEqual(s, o.Value, n.Value)))
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// These overloads take the generator so they fit the Func signature of IsOptionChanged and
        /// can be passed as method groups.
        /// </summary>
        private static bool ValuesEqual(ISqlGenerator sqlGenerator, AuthenticationPayloadOption value1, AuthenticationPayloadOption value2)
        {
            return value1.TryCertificateFirst == value2.TryCertificateFirst && value1.Protocol == value2.Protocol && ValuesEqual(value1.Certificate, value2.Certificate, false);
        }

        private static bool ValuesEqual(ISqlGenerator sqlGenerator, EncryptionPayloadOption value1, EncryptionPayloadOption value2)
        {
            return value1.AlgorithmPartOne == value2.AlgorithmPartOne && value1.AlgorithmPartTwo == value2.AlgorithmPartTwo && value1.EncryptionSupport == value2.EncryptionSupport;
        }

        private static bool ValuesEqual(ISqlGenerator sqlGenerator, SoapMethod value1, SoapMethod value2)
        {
            return value1.Action == value2.Action && value1.Format == value2.Format && value1.Schema == value2.Schema
                && ValuesEqual(sqlGenerator, value1.Name, value2.Name) && ValuesEqual(sqlGenerator, value1.Alias, value2.Alias) &&  ValuesEqual(sqlGenerator, value1.Namespace, value2.Namespace);
        }

        /// <summary>
        /// Callback set used by SelectChanges for SOAP payloads. Each method appends clauses to the
        /// ALTER statement given at construction.
        /// </summary>
        private class SoapValuesHandler : IValuesHandler<PayloadOptionKinds, PayloadOption>
        {
            private readonly AlterEndpointStatement m_alterStatement;
            private readonly ISqlGenerator m_sqlGenerator;

            public SoapValuesHandler(ISqlGenerator sqlGenerator, AlterEndpointStatement alterStatement)
            {
                m_alterStatement = alterStatement;
                m_sqlGenerator = sqlGenerator;
            }

            /// <summary>
            /// Options are keyed by Kind, so all web methods share one key and are told apart in
            /// GetMatchingValue.
            /// </summary>
            public PayloadOptionKinds GetKey(ValueEntry<PayloadOption> value)
            {
                return value.Entry.Kind;
            }

            /// <summary>
            /// Non-method options pair with the first entry of the same Kind. Web methods pair only
            /// when alias and namespace match, so a method whose Name changed under the same alias
            /// is treated as altered, not dropped and re-added.
            /// </summary>
            public PayloadOption GetMatchingValue(IList<ValueEntry<PayloadOption>> values, ValueEntry<PayloadOption> searchedValue)
            {
                if (searchedValue.Entry.Kind != PayloadOptionKinds.WebMethod)
                {
                    return values.Where(v => v.Entry.Kind == searchedValue.Entry.Kind)
                        .Select(v => v.Entry)
                        .FirstOrDefault();
                }
                return values.Where(v => v.Entry.Kind == PayloadOptionKinds.WebMethod && MethodsNamesEqual(m_sqlGenerator, (SoapMethod)searchedValue.Entry, (SoapMethod)v.Entry))
                    .Select(v => (SoapMethod)v.Entry)
                    .FirstOrDefault();
            }

            /// <summary>
            /// Reuses the same per-class comparison as non-SOAP endpoints.
            /// </summary>
            public bool IsValueChanged(PayloadOption oldValue, PayloadOption newValue)
            {
                return IsEndpointPayloadOptionChanged(m_sqlGenerator, oldValue, newValue);
            }

            /// <summary>
            /// Only web methods can be added individually; any other newly appearing SOAP option
            /// throws NotSupportedException.
            /// </summary>
            public void AddNewValue(PayloadOption value)
            {
                if (value.Kind != PayloadOptionKinds.WebMethod)
                {
                    throw new NotSupportedException();
                }
                // Works on a copy, so setting Action does not alter the option inside the source
                // statement.
                var valueCopy = CreateWebMethod((SoapMethod)value);
                valueCopy.Action = SoapMethodAction.Add;
                m_alterStatement.PayloadOptions.Add(valueCopy);
            }

            /// <summary>
            /// A changed non-method option is appended as the same instance. A changed web method
            /// becomes an ALTER clause built on a copy.
            /// </summary>
            public void AddValueChange(PayloadOption oldValue, PayloadOption value)
            {
                if (value.Kind != PayloadOptionKinds.WebMethod)
                {
                    m_alterStatement.PayloadOptions.Add(value);
                    return;
                }
                var valueCopy = CreateWebMethod((SoapMethod)value);
                valueCopy.Action = SoapMethodAction.Alter;
                m_alterStatement.PayloadOptions.Add(valueCopy);
            }

            /// <summary>
            /// As with additions, only web methods can be dropped; any other kind throws.
            /// </summary>
            public void AddDropValues(PayloadOption value)
            {
                if (value.Kind != PayloadOptionKinds.WebMethod)
                {
                    throw new NotSupportedException();
                }
                var valueCopy = CreateWebMethod((SoapMethod)value);
                valueCopy.Action = SoapMethodAction.Drop;
                m_alterStatement.PayloadOptions.Add(valueCopy);
            }

            /// <summary>
            /// Method identity is alias plus namespace; Name is not part of the match.
            /// </summary>
            private static bool MethodsNamesEqual(ISqlGenerator sqlGenerator, SoapMethod soapMethod1, SoapMethod soapMethod2)
            {
                return ValuesEqual(sqlGenerator, soapMethod1.Alias, soapMethod2.Alias) && ValuesEqual(sqlGenerator, soapMethod1.Namespace, soapMethod2.Namespace);
            }

            /// <summary>
            /// New SoapMethod that shares the source's Name, Alias, Namespace and other references.
            /// Callers overwrite the copied Action right after.
            /// </summary>
            private static SoapMethod CreateWebMethod(SoapMethod value)
            {
                var soapMethod = new SoapMethod
                {
                    Action = value.Action,
                    Name = value.Name,
                    Schema = value.Schema,Alias = value.Alias,
                    Kind = value.Kind,
                    Format = value.Format,
                    Namespace = value.Namespace
                };
                return soapMethod;
            }

        }
        #endregion
    }
}
