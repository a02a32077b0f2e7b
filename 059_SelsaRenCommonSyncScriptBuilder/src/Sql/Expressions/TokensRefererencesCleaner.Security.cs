/*
 * Walks SQL Server script DOM trees for text-modification, line-number, security, sequence, drop,
 * assembly and XML-schema-collection statements, so that each reachable node gets cleaned. Every
 * handler returns at once on null, calls the overload for its own base class with typeTest false,
 * and then visits its child properties and lists with typeTest true. When a base handler is called
 * with typeTest true, it first checks the runtime type and hands the node to the handler for the
 * most derived class it knows. The derived handler then calls back into the base with false, so
 * the base fields are visited exactly once and the dispatch does not loop. Overloads are picked at
 * compile time from the static type, which is why the code uses explicit `as` casts to choose
 * which handler runs.
 */
namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    using System.Collections;
    using System.Collections.Generic;
    using Microsoft.SqlServer.TransactSql.ScriptDom;

    public partial class TokensRefererencesCleaner
    {
        #region Text Modification

        /// <summary>
        /// Cleans the shared text-modification part first, then the four optional operands in a
        /// fixed order; a null operand is skipped by the guard in its own handler.
        /// </summary>
        private static void CleanType(UpdateTextStatement statement, bool typeTest)
        {
            if (statement == null) return;
            // Upcasting with `as` to a base class always succeeds for a non-null node, so this
            // only selects the base overload. Passing false keeps that base handler from
            // re-dispatching on the runtime type back into this method.
            CleanType(statement as TextModificationStatement, false);
            CleanType(statement.InsertOffset, true);
            CleanType(statement.DeleteLength, true);
            CleanType(statement.SourceColumn, true);
            CleanType(statement.SourceParameter, true);
        }

        /// <summary>
        /// Same pattern as the UPDATETEXT handler, but only SourceParameter is visited beyond the
        /// shared text-modification fields.
        /// </summary>
        private static void CleanType(WriteTextStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as TextModificationStatement, false);
            CleanType(statement.SourceParameter, true);
        }

        #endregion

        #region Miscellaneous

        /// <summary>
        /// Cleans the statement-level fields, then the LineNo child.
        /// </summary>
        private static void CleanType(LineNoStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as TSqlStatement, false);
            CleanType(statement.LineNo, true);
        }

        #endregion

        #region SecurityStatement

        /// <summary>
        /// Common handler for GRANT, DENY and REVOKE. Callers holding only a SecurityStatement
        /// reference pass true so the node is routed to its concrete handler. That handler calls
        /// back here with false and reaches the shared traversal below.
        /// </summary>
        private static void CleanType(SecurityStatement statement, bool typeTest)
        {
            if (statement == null) return;

            // When typeTest is false, the caller is already a derived handler, or wants only the
            // shared fields, so dispatch is skipped.
            if (typeTest)
            {
                // The two tests together accept GrantStatement itself or any class derived from
                // it. The first matching branch wins and returns, so the shared traversal below is
                // not run twice for one node.
                if (statement.GetType() == typeof(GrantStatement) || statement.GetType().IsSubclassOf(typeof(GrantStatement)))
                {
                    CleanType(statement as GrantStatement, true);
                    return;
                }
                if (statement.GetType() == typeof(DenyStatement) || statement.GetType().IsSubclassOf(typeof(DenyStatement)))
                {
                    CleanType(statement as DenyStatement, true);
                    return;
                }
                if (statement.GetType() == typeof(RevokeStatement) || statement.GetType().IsSubclassOf(typeof(RevokeStatement)))
                {
                    CleanType(statement as RevokeStatement, true);
                    return;
                }
            }

            // Reached either with typeTest false, or with true when the runtime type matches none
            // of the three checks. In both cases the node gets the statement-level cleaning plus
            // permissions, target object, principals and the AS clause.
            CleanType(statement as TSqlStatement, false);
            CleanEnumerable(statement.Permissions, true);
            CleanType(statement.SecurityTargetObject, true);
            CleanEnumerable(statement.Principals, true);
            CleanType(statement.AsClause, true);
        }

        /// <summary>
        /// Adds nothing of its own. It exists so the dispatch in the SecurityStatement handler has
        /// a target, and it re-enters that handler with false to do the actual traversal.
        /// </summary>
        private static void CleanType(GrantStatement statement, bool typeTest)
        {
            if (statement == null) return;
            // Passing true here would send the node back to this same method over and over until
            // the stack overflowed; false breaks that cycle.
            CleanType(statement as SecurityStatement, false);
        }

        private static void CleanType(DenyStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as SecurityStatement, false);
        }

        private static void CleanType(RevokeStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as SecurityStatement, false);
        }

        /// <summary>
        /// A permission entry is cleaned as a plain fragment, then its identifier list and column
        /// list are cleaned.
        /// </summary>
        private static void CleanType(Permission statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as TSqlFragment, false);
            CleanEnumerable(statement.Identifiers, true);
            CleanEnumerable(statement.Columns, true);
        }
        /// <summary>
        /// Empty lists do nothing. A null entry becomes a null argument and is dropped by the
        /// element handler's guard.
        /// </summary>
        private static void CleanEnumerable(IList<Permission> statement, bool typeTest)
        {
            if (statement == null) return;
            // The non-generic enumerator yields object, so each element is cast back with `as` to
            // pick the typed overload at compile time.
            IEnumerator iterator = statement.GetEnumerator();
            while (iterator.MoveNext())
            {
                // True lets the element handler route by runtime type when it has dispatch logic;
                // for Permission it has no effect.
                CleanType(iterator.Current as Permission, true);
            }
        }

        /// <summary>
        /// Cleans the object name, then the optional column list, after the fragment-level
        /// cleaning.
        /// </summary>
        private static void CleanType(SecurityTargetObject statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as TSqlFragment, false);
            CleanType(statement.ObjectName, true);
            CleanEnumerable(statement.Columns, true);
        }

        private static void CleanType(SecurityTargetObjectName statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as TSqlFragment, false);
            CleanType(statement.MultiPartIdentifier, true);
        }

        /// <summary>
        /// Each principal contributes only its Identifier beyond the fragment-level cleaning.
        /// </summary>
        private static void CleanType(SecurityPrincipal statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as TSqlFragment, false);
            CleanType(statement.Identifier, true);
        }
        private static void CleanEnumerable(IList<SecurityPrincipal> statement, bool typeTest)
        {
            if (statement == null) return;
            IEnumerator iterator = statement.GetEnumerator();
            while (iterator.MoveNext())
            {
                CleanType(iterator.Current as SecurityPrincipal, true);
            }
        }

        /// <summary>
        /// Uses the same target-object handler as GRANT/DENY/REVOKE, so changes there affect both
        /// statement families.
        /// </summary>
        private static void CleanType(AlterAuthorizationStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as TSqlStatement, false);
            CleanType(statement.SecurityTargetObject, true);
            CleanType(statement.PrincipalName, true);
        }
        #endregion

        #region SecurityStatement80

        /// <summary>
        /// Older-syntax counterpart of the SecurityStatement handler. It dispatches on runtime type
        /// to the GRANT/DENY/REVOKE 80 handlers, which call back here with false.
        /// </summary>
        private static void CleanType(SecurityStatementBody80 statement, bool typeTest)
        {
            if (statement == null) return;

            // Example: a GrantStatement80 passed with true matches the first check and goes to its
            // handler. That handler calls back here with false, runs the shared traversal, and
            // then adds its AS clause.
            if (typeTest)
            {
                if (statement.GetType() == typeof(GrantStatement80) || statement.GetType().IsSubclassOf(typeof(GrantStatement80)))
                {
                    CleanType(statement as GrantStatement80, true);
                    return;
                }
                if (statement.GetType() == typeof(DenyStatement80) || statement.GetType().IsSubclassOf(typeof(DenyStatement80)))
                {
                    CleanType(statement as DenyStatement80, true);
                    return;
                }
                if (statement.GetType() == typeof(RevokeStatement80) || statement.GetType().IsSubclassOf(typeof(RevokeStatement80)))
                {
                    CleanType(statement as RevokeStatement80, true);
                    return;
                }
            }

            // Shared part for all three 80 statements: statement-level cleaning, then the security
            // element, then the user clause.
            CleanType(statement as TSqlStatement, false);
            CleanType(statement.SecurityElement80, true);
            CleanType(statement.SecurityUserClause80, true);
        }

        /// <summary>
        /// GRANT and REVOKE in this family carry an AS clause that the shared traversal does not
        /// visit, so they clean it after the base fields.
        /// </summary>
        private static void CleanType(GrantStatement80 statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as SecurityStatementBody80, false);
            CleanType(statement.AsClause, true);
        }

        /// <summary>
        /// Has no extra child, so only the shared 80 traversal runs.
        /// </summary>
        private static void CleanType(DenyStatement80 statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as SecurityStatementBody80, false);
        }

        private static void CleanType(RevokeStatement80 statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as SecurityStatementBody80, false);
            CleanType(statement.AsClause, true);
        }

        /// <summary>
        /// Chooses between the command and privilege element forms. Any other runtime type, or a
        /// call with false, gets only the fragment-level cleaning.
        /// </summary>
        private static void CleanType(SecurityElement80 statement, bool typeTest)
        {
            if (statement == null) return;

            // Without this flag check, the command and privilege handlers, which call here with
            // false, would be sent straight back to themselves.
            if (typeTest)
            {
                if (statement.GetType() == typeof(CommandSecurityElement80) || statement.GetType().IsSubclassOf(typeof(CommandSecurityElement80)))
                {
                    CleanType(statement as CommandSecurityElement80, true);
                    return;
                }
                if (statement.GetType() == typeof(PrivilegeSecurityElement80) || statement.GetType().IsSubclassOf(typeof(PrivilegeSecurityElement80)))
                {
                    CleanType(statement as PrivilegeSecurityElement80, true);
                    return;
                }
            }

            // This is the whole base traversal for a security element: it has no child fields of
            // its own here.
            CleanType(statement as TSqlFragment, false);
        }

        private static void CleanType(CommandSecurityElement80 statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as SecurityElement80, false);
        }

        /// <summary>
        /// After the element-level cleaning, cleans the privilege list, the schema object name and
        /// the column list, in that order.
        /// </summary>
        private static void CleanType(PrivilegeSecurityElement80 statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as SecurityElement80, false);
            CleanEnumerable(statement.Privileges, true);
            CleanType(statement.SchemaObjectName, true);
            CleanEnumerable(statement.Columns, true);
        }

        /// <summary>
        /// Each privilege is cleaned as a fragment, then its own column list.
        /// </summary>
        private static void CleanType(Privilege80 statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as TSqlFragment, false);
            CleanEnumerable(statement.Columns, true);
        }
        private static void CleanEnumerable(IList<Privilege80> statement, bool typeTest)
        {
            if (statement == null) return;
            IEnumerator iterator = statement.GetEnumerator();
            while (iterator.MoveNext())
            {
                CleanType(iterator.Current as Privilege80, true);
            }
        }

        /// <summary>
        /// Cleans the Users list through the overload that matches its element type.
        /// </summary>
        private static void CleanType(SecurityUserClause80 statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as TSqlFragment, false);
            CleanEnumerable(statement.Users, true);
        }
        #endregion

        #region PrintStatement

        /// <summary>
        /// Cleans the statement-level fields, then the printed expression, whose handler is chosen
        /// by the expression's static type.
        /// </summary>
        private static void CleanType(PrintStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as TSqlStatement, false);
            CleanType(statement.Expression, true);
        }

        #endregion

        #region SequenceStatements
        /// <summary>
        /// Sends CREATE and ALTER SEQUENCE to the public Clean methods rather than private
        /// CleanType handlers. Those methods call back here with false to clean the name and
        /// options.
        /// </summary>
        private static void CleanType(SequenceStatement statement, bool typeTest)
        {
            if (statement == null) return;
            if (typeTest)
            {
                if (statement.GetType() == typeof(CreateSequenceStatement) || statement.GetType().IsSubclassOf(typeof(CreateSequenceStatement)))
                {
                    // Clean is public, so outside callers can start a traversal directly from a
                    // CREATE SEQUENCE node.
                    Clean(statement as CreateSequenceStatement, true);
                    return;
                }
                if (statement.GetType() == typeof(AlterSequenceStatement) || statement.GetType().IsSubclassOf(typeof(AlterSequenceStatement)))
                {
                    Clean(statement as AlterSequenceStatement, true);
                    return;
                }
            }

            // Shared sequence traversal: statement-level cleaning, then the sequence name, then
            // each option dispatched by its own runtime type.
            CleanType(statement as TSqlStatement, false);
            CleanType(statement.Name, true);
            CleanEnumerable(statement.SequenceOptions, true);
        }

        /// <summary>
        /// Adds no fields beyond the shared sequence traversal; passing false prevents re-dispatch
        /// back here.
        /// </summary>
        public static void Clean(CreateSequenceStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as SequenceStatement, false);
        }

        public static void Clean(AlterSequenceStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as SequenceStatement, false);
        }

        /// <summary>
        /// Routes data-type and scalar-expression options to their handlers, which add the DataType
        /// or OptionValue child.
        /// </summary>
        private static void CleanType(SequenceOption statement, bool typeTest)
        {
            if (statement == null) return;
            if (typeTest)
            {
                if (statement.GetType() == typeof(DataTypeSequenceOption) || statement.GetType().IsSubclassOf(typeof(DataTypeSequenceOption)))
                {
                    CleanType(statement as DataTypeSequenceOption, true);
                    return;
                }
                if (statement.GetType() == typeof(ScalarExpressionSequenceOption) || statement.GetType().IsSubclassOf(typeof(ScalarExpressionSequenceOption)))
                {
                    CleanType(statement as ScalarExpressionSequenceOption, true);
                    return;
                }
            }

            // Other option kinds, and calls made with false, get only the fragment-level cleaning.
            CleanType(statement as TSqlFragment, false);
        }

        /// <summary>
        /// The option's shared part is cleaned before its DataType child.
        /// </summary>
        private static void CleanType(DataTypeSequenceOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as SequenceOption, false);
            CleanType(statement.DataType, true);
        }

        private static void CleanType(ScalarExpressionSequenceOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as SequenceOption, false);
            CleanType(statement.OptionValue, true);
        }
        /// <summary>
        /// Iterates the option list and dispatches each entry with true, so mixed option kinds in
        /// one list each reach their own handler.
        /// </summary>
        private static void CleanEnumerable(IList<SequenceOption> statement, bool typeTest)
        {
            if (statement == null) return;
            IEnumerator iterator = statement.GetEnumerator();
            while (iterator.MoveNext())
            {
                CleanType(iterator.Current as SequenceOption, true);
            }
        }
        #endregion

        #region DropObjectsStatement

        /// <summary>
        /// Eleven DROP forms are routed to their own handlers. Each of those only calls back here
        /// with false, so every DROP variant ends up cleaning the statement fields and the Objects
        /// list.
        /// </summary>
        private static void CleanType(DropObjectsStatement statement, bool typeTest)
        {
            if (statement == null) return;

            // Only exact or derived matches of the listed types are routed. Any other
            // DropObjectsStatement subtype falls through to the same shared traversal below.
            if (typeTest)
            {
                if (statement.GetType() == typeof(DropSequenceStatement) || statement.GetType().IsSubclassOf(typeof(DropSequenceStatement)))
                {
                    CleanType(statement as DropSequenceStatement, true);
                    return;
                }

                if (statement.GetType() == typeof(DropTableStatement) || statement.GetType().IsSubclassOf(typeof(DropTableStatement)))
                {
                    CleanType(statement as DropTableStatement, true);
                    return;
                }
                if (statement.GetType() == typeof(DropProcedureStatement) || statement.GetType().IsSubclassOf(typeof(DropProcedureStatement)))
                {
                    CleanType(statement as DropProcedureStatement, true);
                    return;
                }
                if (statement.GetType() == typeof(DropFunctionStatement) || statement.GetType().IsSubclassOf(typeof(DropFunctionStatement)))
                {
                    CleanType(statement as DropFunctionStatement, true);
                    return;
                }
                if (statement.GetType() == typeof(DropViewStatement) || statement.GetType().IsSubclassOf(typeof(DropViewStatement)))
                {
                    CleanType(statement as DropViewStatement, true);
                    return;
                }
                if (statement.GetType() == typeof(DropDefaultStatement) || statement.GetType().IsSubclassOf(typeof(DropDefaultStatement)))
                {
                    CleanType(statement as DropDefaultStatement, true);
                    return;
                }
                if (statement.GetType() == typeof(DropRuleStatement) || statement.GetType().IsSubclassOf(typeof(DropRuleStatement)))
                {
                    CleanType(statement as DropRuleStatement, true);
                    return;
                }
                if (statement.GetType() == typeof(DropTriggerStatement) || statement.GetType().IsSubclassOf(typeof(DropTriggerStatement)))
                {
                    CleanType(statement as DropTriggerStatement, true);
                    return;
                }
                if (statement.GetType() == typeof(DropSynonymStatement) || statement.GetType().IsSubclassOf(typeof(DropSynonymStatement)))
                {
                    CleanType(statement as DropSynonymStatement, true);
                    return;
                }
                if (statement.GetType() == typeof(DropAggregateStatement) || statement.GetType().IsSubclassOf(typeof(DropAggregateStatement)))
                {
                    CleanType(statement as DropAggregateStatement, true);
                    return;
                }
                if (statement.GetType() == typeof(DropAssemblyStatement) || statement.GetType().IsSubclassOf(typeof(DropAssemblyStatement)))
                {
                    CleanType(statement as DropAssemblyStatement, true);
                    return;
                }
            }

            // Statement-level cleaning comes first, then the list of dropped object names.
            CleanType(statement as TSqlStatement, false);

            // Each entry goes through the SchemaObjectName handler. An empty list visits nothing
            // and a null list is ignored.
            CleanEnumerable(statement.Objects, true);
        }

        /// <summary>
        /// This handler and the ten DROP handlers after it are identical pass-throughs that give
        /// the dispatch above a typed target.
        /// </summary>
        private static void CleanType(DropSequenceStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as DropObjectsStatement, false);
        }

        private static void CleanType(DropTableStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as DropObjectsStatement, false);
        }

        private static void CleanType(DropProcedureStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as DropObjectsStatement, false);
        }

        private static void CleanType(DropFunctionStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as DropObjectsStatement, false);
        }

        private static void CleanType(DropViewStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as DropObjectsStatement, false);
        }

        private static void CleanType(DropDefaultStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as DropObjectsStatement, false);
        }

        private static void CleanType(DropRuleStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as DropObjectsStatement, false);
        }

        private static void CleanType(DropTriggerStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as DropObjectsStatement, false);
        }

        private static void CleanType(DropSynonymStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as DropObjectsStatement, false);
        }

        private static void CleanType(DropAggregateStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as DropObjectsStatement, false);
        }

        private static void CleanType(DropAssemblyStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as DropObjectsStatement, false);
        }

        /// <summary>
        /// Used for the Objects list of DROP statements; null entries are skipped by the element
        /// handler.
        /// </summary>
        private static void CleanEnumerable(IList<SchemaObjectName> statement, bool typeTest)
        {
            if (statement == null) return;
            IEnumerator iterator = statement.GetEnumerator();
            while (iterator.MoveNext())
            {
                CleanType(iterator.Current as SchemaObjectName, true);
            }
        }

        #endregion

        #region AssemblyStatement

        /// <summary>
        /// Sends CREATE and ALTER ASSEMBLY to the public Clean methods. They call back with false
        /// to clean the shared name, parameters and options, then add their own fields.
        /// </summary>
        private static void CleanType(AssemblyStatement statement, bool typeTest)
        {
            if (statement == null) return;

            if (typeTest)
            {
                if (statement.GetType() == typeof(CreateAssemblyStatement) || statement.GetType().IsSubclassOf(typeof(CreateAssemblyStatement)))
                {
                    Clean(statement as CreateAssemblyStatement, true);
                    return;
                }
                if (statement.GetType() == typeof(AlterAssemblyStatement) || statement.GetType().IsSubclassOf(typeof(AlterAssemblyStatement)))
                {
                    Clean(statement as AlterAssemblyStatement, true);
                    return;
                }
            }

            CleanType(statement as TSqlStatement, false);
            CleanType(statement.Name, true);
            CleanEnumerable(statement.Parameters, true);
            CleanEnumerable(statement.Options, true);
        }

        /// <summary>
        /// The shared assembly fields are cleaned before the Owner, so Owner is visited last.
        /// </summary>
        public static void Clean(CreateAssemblyStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as AssemblyStatement, false);
            CleanType(statement.Owner, true);
        }

        /// <summary>
        /// After the shared fields, cleans the files being dropped and then the files being added,
        /// each through the matching list overload.
        /// </summary>
        public static void Clean(AlterAssemblyStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as AssemblyStatement, false);
            CleanEnumerable(statement.DropFiles, true);
            CleanEnumerable(statement.AddFiles, true);
        }

        /// <summary>
        /// An added file contributes two children, File and then FileName, after the fragment-level
        /// cleaning.
        /// </summary>
        private static void CleanType(AddFileSpec statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as TSqlFragment, false);
            CleanType(statement.File, true);
            CleanType(statement.FileName, true);
        }

        private static void CleanEnumerable(IList<AddFileSpec> statement, bool typeTest)
        {
            if (statement == null) return;
            IEnumerator iterator = statement.GetEnumerator();
            while (iterator.MoveNext())
            {
                CleanType(iterator.Current as AddFileSpec, true);
            }
        }

        /// <summary>
        /// Separates on/off options from permission-set options. Neither handler adds children, so
        /// every path ends in the fragment-level cleaning.
        /// </summary>
        private static void CleanType(AssemblyOption statement, bool typeTest)
        {
            if (statement == null) return;

            if (typeTest)
            {
                if (statement.GetType() == typeof(OnOffAssemblyOption) || statement.GetType().IsSubclassOf(typeof(OnOffAssemblyOption)))
                {
                    CleanType(statement as OnOffAssemblyOption, true);
                    return;
                }
                if (statement.GetType() == typeof(PermissionSetAssemblyOption) || statement.GetType().IsSubclassOf(typeof(PermissionSetAssemblyOption)))
                {
                    CleanType(statement as PermissionSetAssemblyOption, true);
                    return;
                }
            }

            CleanType(statement as TSqlFragment, false);
        }

        private static void CleanType(OnOffAssemblyOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as AssemblyOption, false);
        }

        private static void CleanType(PermissionSetAssemblyOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as AssemblyOption, false);
        }

        /// <summary>
        /// Each option is dispatched with true; an empty or null list does nothing.
        /// </summary>
        private static void CleanEnumerable(IList<AssemblyOption> statement, bool typeTest)
        {
            if (statement == null) return;
            IEnumerator iterator = statement.GetEnumerator();
            while (iterator.MoveNext())
            {
                CleanType(iterator.Current as AssemblyOption, true);
            }
        }
        #endregion

        #region XmlSchemaCollection

        /// <summary>
        /// Public entry for CREATE XML SCHEMA COLLECTION. It does not dispatch: it cleans the
        /// statement fields, then Name, then Expression.
        /// </summary>
        public static void Clean(CreateXmlSchemaCollectionStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as TSqlStatement, false);
            CleanType(statement.Name, true);
            CleanType(statement.Expression, true);
        }

        /// <summary>
        /// Same traversal as the CREATE form, but private, so it is reached only from within the
        /// class.
        /// </summary>
        private static void CleanType(AlterXmlSchemaCollectionStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as TSqlStatement, false);
            CleanType(statement.Name, true);
            CleanType(statement.Expression, true);
        }

        /// <summary>
        /// A drop carries only the collection name beyond the statement-level fields.
        /// </summary>
        private static void CleanType(DropXmlSchemaCollectionStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType(statement as TSqlStatement, false);
            CleanType(statement.Name, true);
        }


        #endregion
    }
}
