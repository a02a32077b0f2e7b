/*
 * Builds ALTER SEQUENCE and DROP SEQUENCE statements for a sequence defined by a CREATE SEQUENCE
 * statement. With no earlier definition, the create options are copied into one alter statement,
 * leaving out the AS data type and turning START into RESTART. With an earlier definition,
 * BuildAlterStatement gives both option lists and a SequenceOptionsHandler to SelectChanges. The
 * handler appends options to the alter statement it was built with. An alter statement that ends
 * up with no options means nothing differs, and the caller gets null.
 */
#region Using Directives

using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

#endregion

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    /// <summary>
    /// TSql sequence 'create' statement expression class.
    /// </summary>
    internal class CreateSequenceExpression : BaseExpression
    {
        /// <summary>
        /// The new definition, which supplies the name and options for every statement built here.
        /// </summary>
        private readonly CreateSequenceStatement m_statement;

        #region SequenceOptionsHandler class

        /// <summary>
        /// Matches old and new options by OptionKind, so each kind is compared against the first
        /// option of the same kind on the other side.
        /// </summary>
        private class SequenceOptionsHandler : IValuesHandler<SequenceOptionKind, SequenceOption>
        {
            private readonly AlterSequenceStatement m_alterStatement;
            /// <summary>
            /// When true, START is written as RESTART and removed options are written in their NO
            /// form; when false, removed options produce nothing.
            /// </summary>
            private readonly bool m_createMode;
            private ISqlGenerator m_sqlGenerator;

            public SequenceOptionsHandler(ISqlGenerator sqlGenerator, AlterSequenceStatement alterStatement, bool createMode)
            {
                m_alterStatement = alterStatement;
                m_createMode = createMode;
                m_sqlGenerator = sqlGenerator;
            }

            public SequenceOptionKind GetKey(ValueEntry<SequenceOption> value)
            {
                return value.Entry.OptionKind;
            }

            public SequenceOption GetMatchingValue(IList<ValueEntry<SequenceOption>> values, ValueEntry<SequenceOption> searchedValue)
            {
                return values
                    .Where(v => v.Entry.OptionKind == searchedValue.Entry.OptionKind)
                    .Select(v => v.Entry)
                    .FirstOrDefault();
            }

            /// <summary>
            /// Returns true when one side is a NO form and the other is not, for example CACHE 50
            /// against NO CACHE.
            /// </summary>
            public bool IsValueChanged(SequenceOption oldValue, SequenceOption newValue)
            {
                if (oldValue.NoValue != newValue.NoValue)
                {
                    return true;
                }

                // Only the six scalar kinds compare values, and they are compared through the SQL
                // generator, so CYCLE or AS with the same NoValue count as unchanged. The casts
                // rely on options of these kinds being ScalarExpressionSequenceOption.
                return (oldValue.OptionKind == SequenceOptionKind.Cache
                    || oldValue.OptionKind == SequenceOptionKind.Restart
                    || oldValue.OptionKind == SequenceOptionKind.Increment 
                    || oldValue.OptionKind == SequenceOptionKind.MinValue
                    || oldValue.OptionKind == SequenceOptionKind.MaxValue || oldValue.OptionKind == SequenceOptionKind.Start)
                    && !ValuesEqual(m_sqlGenerator, ((ScalarExpressionSequenceOption)oldValue).OptionValue,
                        ((ScalarExpressionSequenceOption)newValue).OptionValue);
            }

            public void AddNewValue(SequenceOption newValue)
            {
                // ALTER SEQUENCE has no START WITH clause, so in create mode the start value is
                // applied as RESTART WITH.
                if (newValue.OptionKind == SequenceOptionKind.Start && m_createMode)
                {
                    AddRestartOption(m_alterStatement, newValue);
                }
                else
				{
					m_alterStatement.SequenceOptions.Add(newValue);
				}
			}

            public void AddValueChange(SequenceOption oldValue, SequenceOption newValue)
            {
                if (newValue.OptionKind == SequenceOptionKind.Start && m_createMode)
                {
					AddRestartOption(m_alterStatement, newValue);
				}
				else
				{
					m_alterStatement.SequenceOptions.Add(newValue);
				}
            }

            public void AddDropValues(SequenceOption oldValue)
            {
                if (!m_createMode)
                {
                    // When altering object, we should do nothing, as currently none of this options exist
                    return;
                }

                // Only these four kinds have a NO form in T-SQL (NO CACHE, NO CYCLE, NO MINVALUE,
                // NO MAXVALUE). A removed INCREMENT or START adds nothing.
                if (oldValue.OptionKind == SequenceOptionKind.Cache ||
                    oldValue.OptionKind == SequenceOptionKind.Cycle 
                    || oldValue.OptionKind == SequenceOptionKind.MinValue || oldValue.OptionKind == SequenceOptionKind.MaxValue
                    )
                {
                    m_alterStatement.SequenceOptions.Add(new SequenceOption { OptionKind = oldValue.OptionKind, NoValue = true });
                }
            }
        }

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="statement">TSql 'create' statement.</param>
        /// <param name="qualifiedName">Qualified name of object.</param>
        public CreateSequenceExpression(CreateSequenceStatement statement, SchemaLevelName qualifiedName) :
            base(statement, qualifiedName, ObjectType.Sequence)
        {
            m_statement = statement;
        }

	    /// <summary>
	    /// Used when there is no earlier definition to compare against, so every option of the new
	    /// definition is emitted.
	    /// </summary>
	    protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
	    {
		    var alterStatement = CreateAlterStatement(m_statement.Name);
		    // START is taken out and handled separately because it can only be set through
		    // RESTART.
		    var start = m_statement.SequenceOptions.FirstOrDefault(o => o.OptionKind == SequenceOptionKind.Start);
		    if (start == null)
		    {
			    // AS is skipped because ALTER SEQUENCE cannot change the data type.
			    AddToList(alterStatement.SequenceOptions, m_statement.SequenceOptions.Where(o => o.OptionKind != SequenceOptionKind.As).ToList());
		    }
		    else
		    {
			    IList<SequenceOption> otherOptions = m_statement.SequenceOptions.Where(o => o.OptionKind != SequenceOptionKind.Start && o.OptionKind != SequenceOptionKind.As).ToList();
			    AddToList(alterStatement.SequenceOptions, otherOptions);
				// RESTART is appended after the other options.
				AddRestartOption(alterStatement, start);
			}

			// For example, CREATE SEQUENCE s AS int leaves no options after AS is removed, so no
			// statement is returned.
			if (alterStatement.SequenceOptions.Count == 0)
			{
				return null;
			}

			return new[] {alterStatement};
	    }

	    protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
	    {
		    // The cast assumes the earlier expression was also built from a CREATE SEQUENCE
		    // statement.
		    var oldStatement = (CreateSequenceStatement) oldExpression.OriginalStatement;
		    // Create mode is passed so that the result reproduces the new definition exactly,
		    // including NO forms for removed options.
		    AlterSequenceStatement alterStatement = BuildAlterStatement(sqlGenerator, oldStatement, m_statement, true);

			if (alterStatement.SequenceOptions.Count == 0)
			{
				return null;
			}

			return new[] { alterStatement };
	    }

		/// <summary>
		/// Creates TSql statements that drops object with optional conditional statement for IF EXISTS behavior.
		/// </summary>
		/// <param name="sqlGenerator">TSql generator.</param>
		/// <param name="options">Options.</param>
		/// <returns>Statements to drop  object.</returns>
		protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
		{
			// The drop uses the new definition's name.
			var dropStatement = new DropSequenceStatement();
			dropStatement.Objects.Add(m_statement.Name);
			DropSequenceStatement[] dropStatements = {dropStatement};
			return dropStatements;
		}

		/// <summary>
		/// Builds the alter statement by comparing old sequence statement with new one.
		/// </summary>
		/// <param name="sqlGenerator">Sql generator.</param>
		/// <param name="oldStatement">Old sequence statement.</param>
		/// <param name="statement">New sequence statement.</param>
		/// <param name="createMode">If set to <c>true</c> then 'alter' statement should be built which will produce exact object, otherwise it will produce same as old object.</param>
		/// <returns>'Alter' statement of a sequence.</returns>
		internal static AlterSequenceStatement BuildAlterStatement(ISqlGenerator sqlGenerator, SequenceStatement oldStatement, SequenceStatement statement, bool createMode)
		{
			AlterSequenceStatement alterStatement = CreateAlterStatement(statement.Name);

		    // The handler shares this alter statement, so the options SelectChanges reports
		    // through it end up on the returned statement.
		    var handler = new SequenceOptionsHandler(sqlGenerator, alterStatement, createMode);

			SelectChanges(oldStatement.SequenceOptions, statement.SequenceOptions, handler);
			return alterStatement;
		}

		private static AlterSequenceStatement CreateAlterStatement(SchemaObjectName name)
		{
			var alterStatement = new AlterSequenceStatement();
			alterStatement.Name = name;
			return alterStatement;
		}

		private static void AddRestartOption(AlterSequenceStatement alterStatement, SequenceOption startOption)
		{
			// RESTART takes the START option's value expression; the cast requires the START
			// option to be a ScalarExpressionSequenceOption.
			alterStatement.SequenceOptions.Add(new ScalarExpressionSequenceOption
			{
				OptionKind = SequenceOptionKind.Restart, OptionValue = ((ScalarExpressionSequenceOption) startOption).OptionValue
			});
		}
    }
}
