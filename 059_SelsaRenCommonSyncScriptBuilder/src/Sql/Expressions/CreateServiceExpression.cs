#region Using Directives

using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

#endregion

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    /// <summary>
    /// TSql service 'create' statement expression class.
    /// </summary>
    internal class CreateServiceExpression : BaseExpression
    {
        private readonly CreateServiceStatement m_statement;
        
        #region ContractsHandler class

        /// <summary>
        /// Turns the old/new contract comparison into ADD and DROP entries of one ALTER SERVICE
        /// statement; each name is added or dropped at most once per statement.
        /// </summary>
        private class ContractsHandler : IValuesHandler<string, ServiceContract>
        {
            private readonly AlterServiceStatement m_alterStatement;
            /// <summary>
            /// Keys are the generated SQL text of the contract name, so the same name written twice
            /// is only emitted once per action.
            /// </summary>
            private readonly HashSet<string> m_added = new HashSet<string>();
            private readonly HashSet<string> m_dropped = new HashSet<string>();
            private readonly bool m_createMode;
            private ISqlGenerator m_sqlGenerator;

            public ContractsHandler(ISqlGenerator sqlGenerator, AlterServiceStatement alterStatement, bool createMode)
            {
                m_alterStatement = alterStatement;
                m_createMode = createMode;
                m_sqlGenerator = sqlGenerator;
            }

            public string GetKey(ValueEntry<ServiceContract> value)
            {
                // Key combines name and action, so an ADD and a DROP of the same contract are
                // tracked as separate entries.
                return string.Format("{0} [{1}]", value.Entry.Name.Value, value.Entry.Action);
            }

            public ServiceContract GetMatchingValue(IList<ValueEntry<ServiceContract>> values,
                ValueEntry<ServiceContract> searchedValue)
            {
                // Name match ignores case while the action must match exactly; returns null when
                // nothing matches, which the caller treats as a new value.
                return values
                    .Where(v => v.Entry.Action == searchedValue.Entry.Action &&
                                StringsEqual(v.Entry.Name.Value, searchedValue.Entry.Name.Value, true))
                    .Select(v => v.Entry).FirstOrDefault();
            }

            public bool IsValueChanged(ServiceContract oldValue, ServiceContract newValue)
            {
                // Only a case-insensitive name difference counts as a change, so a contract whose
                // name differs just in case produces no statement.
                return !StringsEqual(oldValue.Name.Value, newValue.Name.Value, true);
            }

            public void AddNewValue(ServiceContract newValue)
            {
                ServiceContract newContract;
                if (m_createMode)
                {
                    // In create mode the new list comes from a CREATE statement, so every contract
                    // is forced to an ADD regardless of its parsed action.
                    newContract = new ServiceContract {Action = AlterAction.Add, Name = newValue.Name};
                }
                else
                {
                    newContract = newValue;
                }
                AddContract(m_sqlGenerator, newContract);
            }

            public void AddValueChange(ServiceContract oldValue, ServiceContract newValue)
            {
                // A changed contract cannot be expressed here, because an ALTER SERVICE entry is
                // either ADD or DROP and there is no replace form.
                if (m_createMode)
                {
                    // We do not know how to alter existing value as there is no DROP and then ADD
                    throw new System.NotSupportedException();
                }
                AddContract(m_sqlGenerator, newValue);
            }

            public void AddDropValues(ServiceContract oldValue)
            {
                // Outside create mode only contracts that the old statement added are dropped; a
                // DROP entry in the old statement already removed it.
                if (!m_createMode && oldValue.Action != AlterAction.Add)
                {
                    // When altering object and contract is not added, we should do nothing, as currently it does not exist
                    return;
                }

                var newContract = new ServiceContract { Action = AlterAction.Drop, Name = oldValue.Name };
                AddContract(m_sqlGenerator, newContract);
            }

            /// <summary>
            /// Contracts with an action other than ADD or DROP skip both duplicate checks and are
            /// always appended.
            /// </summary>
            private void AddContract(ISqlGenerator sqlGenerator, ServiceContract newContract)
            {
                string contractString = BuildSqlFragmentString(sqlGenerator, newContract.Name);
                if (newContract.Action == AlterAction.Add)
                {
                    if (m_added.Contains(contractString))
                    {
                        return;
                    }
                    m_added.Add(contractString);
                }
                else if (newContract.Action == AlterAction.Drop)
                {
                    if (m_dropped.Contains(contractString))
                    {
                        return;
                    }
                    m_dropped.Add(contractString);
                }
                m_alterStatement.ServiceContracts.Add(newContract);

            }
        }

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="statement">TSql 'create' statement.</param>
        /// <param name="qualifiedName">Qualified name of object.</param>
        public CreateServiceExpression(CreateServiceStatement statement, DatabaseLevelName qualifiedName) :
            base(statement, qualifiedName, ObjectType.Service)
        {
            m_statement = statement;
        }

        /// <summary>
        /// Creates TSql 'alter' statements that produce the service and set its owner.
        /// </summary>
        /// <returns>TSql statements to 'alter' object and its authorization.</returns>
        /// <param name="options">Build options.</param>
        protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
        {
            var alterStatements = new List<TSqlFragment>();
            // The CREATE is replayed as an ALTER, so the queue is always set and every contract
            // becomes an explicit ADD.
            var alterStatement = CreateAlterServiceStatement(m_statement.Name);
            alterStatement.QueueName = m_statement.QueueName;
            foreach (ServiceContract contract in m_statement.ServiceContracts)
            {
                var sc = new ServiceContract { Action = AlterAction.Add, Name = contract.Name };
                alterStatement.ServiceContracts.Add(sc);
            }
            alterStatements.Add(alterStatement);

            // Ownership is a separate ALTER AUTHORIZATION statement, emitted only when the CREATE
            // named an owner.
            if (m_statement.Owner != null)
            {
                alterStatements.Add(CreateAlterAuthorizationStatement(m_statement.Owner, SecurityObjectKind.Service,
                    m_statement.Name));
            }

            return alterStatements.ToArray();
        }

	    protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
	    {
		    var oldStatement = (CreateServiceStatement) oldExpression.OriginalStatement;
		    var alterStatements = new List<TSqlFragment>();
		    // Create mode is used because both sides are CREATE statements, so contracts gone from
		    // the new definition are dropped.
		    var alterStatement = BuildAlterStatement(sqlGenerator, oldStatement, m_statement, true);
		    // An ALTER with no queue change and no contract entries would be empty, so it is left
		    // out; the result can be an empty array.
		    if (alterStatement.QueueName != null || alterStatement.ServiceContracts.Count > 0)
		    {
			    alterStatements.Add(alterStatement);
		    }
		    // Returns null when the owner is unchanged, so no authorization statement is added
		    // then.
		    var alterAuth = TryCreateAlterAuthorizationStatement(SecurityObjectKind.Service, m_statement.Name, oldStatement.Owner, m_statement.Owner);
			if (alterAuth != null)
			{
				alterStatements.Add(alterAuth);
			}
			return alterStatements.ToArray();
	    }

		/// <summary>
		/// Creates TSql statements that drops object with optional conditional statement for IF EXISTS behavior.
		/// </summary>
		/// <param name="sqlGenerator">TSql generator.</param>
		/// <param name="options">Options.</param>
		/// <returns>Statements to drop  object.</returns>
		protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
		{
			var dropStatement = new DropServiceStatement { Name = m_statement.Name };
			DropServiceStatement[] statements = { dropStatement };
			return statements;
		}

        /// <summary>
        /// Creates alter statement by comparing old service 'create'/'alter' statement with a new one.
        /// </summary>
        /// <param name="sqlGenerator">Sql generator.</param>
        /// <param name="oldStatement">Old 'create'/'alter' service statement.</param>
        /// <param name="statement">New 'create'/'alter' service statement.</param>
        /// <param name="createMode">If set to <c>true</c> then 'alter' statement should be built which will produce exact object, otherwise it will produce same as old object.</param>
        /// <returns>TSql 'alter' statement of a service.</returns>
		internal static AlterServiceStatement BuildAlterStatement(ISqlGenerator sqlGenerator, AlterCreateServiceStatementBase oldStatement, AlterCreateServiceStatementBase statement, bool createMode)
		{
			// The queue is only set when it differs, so a null QueueName on the result means the
			// queue stays as it is.
			AlterServiceStatement alterStatement = CreateAlterServiceStatement(statement.Name);

			if (!ValuesEqual(oldStatement.QueueName, statement.QueueName))
			{
				alterStatement.QueueName = statement.QueueName;
			}

		    var handler = new ContractsHandler(sqlGenerator, alterStatement, createMode);

			SelectChanges(oldStatement.ServiceContracts, statement.ServiceContracts, handler);
			return alterStatement;
		}

        private static AlterServiceStatement CreateAlterServiceStatement(Identifier name)
        {
            var alterStatement = new AlterServiceStatement();
            alterStatement.Name = name;
            return alterStatement;
        }
    }
}
