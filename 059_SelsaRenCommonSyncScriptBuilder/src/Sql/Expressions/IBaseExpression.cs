using SelsaRen.Common.SyncScriptBuilder.Sql.Dependencies;
using System.Collections.Generic;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    /// <summary>
    /// Represents some expression from the sql script request.
    /// </summary>
    public interface IBaseExpression
    {
        /// <summary>
        /// Gets name of the expression.
        /// </summary>
        IObjectName Name { get; }

        /// <summary>
        /// Gets collection of names upon which current object depends.
        /// </summary>
        IEnumerable<IDependentExpression> Dependencies { get; }

        /// <summary>
        /// Gets collection of names that this expression provided to other expressions.
        /// </summary>
        IEnumerable<IDependentExpression> Provided { get; }

        /// <summary>
        /// Indicates if script is allowed to be executed in a transaction
        /// </summary>
        bool AllowsTransaction { get; }

        /// <summary>
        /// Indicates if semicolon should be appended at the end of the expression
        /// </summary>
        bool AppendSemicolon { get; }
    }
}
