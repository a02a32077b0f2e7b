/*
 * Turns a parsed CREATE REMOTE SERVICE BINDING statement into the T-SQL fragments that bring a
 * database object in line with it. There are three outputs: statements built from the definition
 * alone, statements built from a diff against an older definition, and a DROP. The diff path
 * creates an empty ALTER statement and hands it, wrapped in the nested OptionsContainer, to
 * SelectChanges. The container's callbacks match old and new options by option kind and append new
 * or changed options to that shared ALTER statement. An owner is scripted as a separate ALTER
 * AUTHORIZATION statement placed after the ALTER.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    internal class CreateRemoteServiceBindingExpression : BaseExpression
    {
        /// <summary>
        /// The parsed CREATE statement this expression was built from; its name, options and owner
        /// feed every generated statement.
        /// </summary>
        private readonly CreateRemoteServiceBindingStatement m_statement;

        public CreateRemoteServiceBindingExpression(CreateRemoteServiceBindingStatement statement,
                                                   DatabaseLevelName qualifiedName)
            : base (statement, qualifiedName, ObjectType.RemoteServiceBinding)
        {
            m_statement = statement;
        }

        protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
        {
            var result = new List<TSqlFragment>();

            // Every option of the CREATE statement is copied, so the ALTER restates the whole
            // definition; it is added to the result even when it has no options.
            var alterStatement = new AlterRemoteServiceBindingStatement { Name = m_statement.Name };
            AddToList(alterStatement.Options, m_statement.Options);
            result.Add(alterStatement);

            // A declared owner becomes a second statement, ALTER AUTHORIZATION, after the ALTER;
            // with no owner only the ALTER is returned.
            if (m_statement.Owner != null)
            {
                result.Add(CreateAlterAuthorizationStatement(m_statement.Owner, SecurityObjectKind.RemoteServiceBinding, m_statement.Name));
            }
            return result.ToArray();
        }

        protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression,
                                                                BuildOptions options)
        {
            // The old expression must wrap the same CREATE statement type; any other statement
            // type makes this cast throw InvalidCastException.
            var oldStatement = (CreateRemoteServiceBindingStatement)oldExpression.OriginalStatement;

            var result = new List<TSqlFragment>();

            var alterStatement = AlterRemoteServiceBindingExpression.CreateAlterStatement(m_statement.Name);
            // Passing true makes on/off options compare by their normalized state rather than
            // their raw state; see IsValueChanged.
            AddOptionsChanges(oldStatement.Options, m_statement.Options, alterStatement, true);
            

            // The ALTER is kept only if the diff added at least one option, so no empty ALTER is
            // emitted.
            if (alterStatement.Options.Count > 0)
            {
                result.Add(alterStatement);
            }

            var statement = TryCreateAlterAuthorizationStatement(SecurityObjectKind.RemoteServiceBinding, m_statement.Name, oldStatement.Owner, m_statement.Owner);
            // A null result adds no authorization statement.
            if (statement != null)
            {
                result.Add(statement);
            }

            // Null rather than an empty array signals that the old and new definitions need no
            // statements at all.
            return result.Count == 0 ? null : result.ToArray();
        }

        protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            var statement = new DropRemoteServiceBindingStatement { Name = m_statement.Name };

            return new[]
                       {
                           statement
                       };
        }

        #region AddOptionsChanges

        /// <summary>
        /// Diffs options1 (old) against options2 (new) and appends the differences to
        /// alterStatement.Options. checkDefaultValue is handed to the container and only affects
        /// on/off options.
        /// </summary>
        internal static void AddOptionsChanges(IList<RemoteServiceBindingOption> options1, IList<RemoteServiceBindingOption> options2,
                                       AlterRemoteServiceBindingStatement alterStatement, bool checkDefaultValue)
        {
            SelectChanges(options1, options2,
                          new OptionsContainer(alterStatement, checkDefaultValue));

        }

        #endregion

        /// <summary>
        /// Handler given to SelectChanges. It keys options by OptionKind, so at most one option of
        /// each kind is matched, and it writes its results into the ALTER statement passed to its
        /// constructor.
        /// </summary>
        private class OptionsContainer : IValuesHandler<RemoteServiceBindingOptionKind, RemoteServiceBindingOption>
        {
            private readonly AlterRemoteServiceBindingStatement m_alterStatement;
            private readonly bool m_checkDefaultValue;

            public OptionsContainer(AlterRemoteServiceBindingStatement alterStatement, bool checkDefaultValue)
            {
                m_alterStatement = alterStatement;
                m_checkDefaultValue = checkDefaultValue;
            }

            public RemoteServiceBindingOptionKind GetKey(ValueEntry<RemoteServiceBindingOption> value)
            {
                return value.Entry.OptionKind;
            }

            public RemoteServiceBindingOption GetMatchingValue(IList<ValueEntry<RemoteServiceBindingOption>> values, ValueEntry<RemoteServiceBindingOption> searchedValue)
            {
                // Returns the first option in the list whose kind matches the searched option, or
                // null when no option has that kind.
                return values.Where(v => v.Entry.OptionKind == searchedValue.Entry.OptionKind).Select(v => v.Entry).FirstOrDefault();
            }

            public bool IsValueChanged(RemoteServiceBindingOption oldValue, RemoteServiceBindingOption newValue)
            {
                var oldUserOption = oldValue as UserRemoteServiceBindingOption;
                var newUserOption = newValue as UserRemoteServiceBindingOption;
                // User options are compared only when the new option names a user. If the new User
                // is null, the code falls through and returns false, because a user option is not
                // on/off. Example: old USER = a and new USER = b gives true; old USER = a with a
                // null new User gives false.
                if (oldUserOption != null && newUserOption != null && newUserOption.User != null)
                {
                    return !ValuesEqual(oldUserOption.User, newUserOption.User, false);
                }

                var oldOnOffOption = oldValue as OnOffRemoteServiceBindingOption;
                var newOnOffOption = newValue as OnOffRemoteServiceBindingOption;
                if (oldOnOffOption != null && newOnOffOption != null)
                {
                    // Without default checking the raw states are compared, so NotSet versus On
                    // counts as a change.
                    if (!m_checkDefaultValue)
                    {
                        return (oldOnOffOption.OptionState != newOnOffOption.OptionState);
                    }

                    // With default checking, both states pass through GetNormalizedOnOffOption
                    // first, so states that normalize to the same value count as unchanged.
                    var normalizedOldValue = GetNormalizedOnOffOption(oldOnOffOption.OptionState);
                    var normalizedNewValue = GetNormalizedOnOffOption(newOnOffOption.OptionState);
                    if (normalizedOldValue != normalizedNewValue)
                    {
                        return true;
                    }
                }

                // Pairs of differing or unrecognized option types never count as changed.
                return false;
            }

            public void AddNewValue(RemoteServiceBindingOption newValue)
            {
                m_alterStatement.Options.Add(newValue);
            }

            public void AddValueChange(RemoteServiceBindingOption oldValue, RemoteServiceBindingOption newValue)
            {
                // A changed option is written with its new value only; oldValue is not used.
                m_alterStatement.Options.Add(newValue);
            }

            /// <summary>
            /// An option passed here adds nothing to the ALTER statement, so the option is not
            /// reset.
            /// </summary>
            public void AddDropValues(RemoteServiceBindingOption oldValue)
            {
            }
        }
    }
}
