using System;
using SelsaRen.Common.SyncScriptBuilder.Properties;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    /// <summary>
    ///     The expression that represents unknown objects in the database
    /// </summary>
    internal class UnknownExpression : BaseExpression
    {
        #region Properties

        /// <summary>
        ///     Expression statement type.
        /// </summary>
        internal override StatementType StatementType
        {
            // Callers can branch on this kind to skip objects that the tool could not classify,
            // since no script can be generated for them.
            get { return StatementType.Unknown; }
        }

        #endregion

        #region Constructors and destructors

        /// <summary>
        ///     Create a new instance of UnknowExpression typed
        /// </summary>
        public UnknownExpression()
            : base(null, new EmptyName(), ObjectType.Unknown)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Gets an alter statement build from the current expression.
        /// <para>This implementation for UnknowObject is not supported and will return null.</para>
        /// </summary>
        /// <returns>ALTER DDL statements</returns>
        internal override TSqlFragment[] GetAlterStatements(ISqlGenerator baseExpression, BuildOptions options, bool convertToAlter = false)
        {
            // Returning null rather than throwing lets a comparison pass over unknown objects
            // without aborting; callers must therefore accept a null array.
            return null;
        }

        /// <summary>
        ///     Gets an alter statement build for this expression and existing expression.
        /// <para>
        ///     This implementation for UnknowObject is not supported and will return null.
        /// </para>
        /// </summary>
        /// <param name="sqlGenerator"></param>
        /// <param name="oldExpression">Source expression</param>
        /// <returns></returns>
        internal override TSqlFragment[] GetAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
        {
            // Same as the other overload: null means no ALTER statements, and it does not mean an
            // empty change set.
            return null;
        }

        /// <summary>
        ///     Create alter statement for converting this expression to alter version.
        /// </summary>
        /// <returns>Alter version of this expression.</returns>
        protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
        {
            // Reaching this path means a caller skipped the null result of GetAlterStatements and
            // asked for a conversion anyway, so the exception is raised.
            throw new NotSupportedException(Resources.Alter_conversion_not_supported_for_UnknownExpression);
        }

        /// <summary>
        ///     Create alter statement for converting this expression to alter version.
        /// </summary>
        /// <param name="sqlGenerator">The sql generator.</param>
        /// <param name="oldExpression">Old version of the expression.</param>
        /// <param name="options">Build Options.</param>
        /// <returns>Alter version of this expression.</returns>
        protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
        {
            // As with the other CreateAlterStatements overload, conversion is refused so unknown
            // objects never yield generated DDL.
            throw new NotSupportedException(Resources.Alter_conversion_not_supported_for_UnknownExpression);
        }

        #endregion
    }
}
