using System.Collections.Generic;
using SelsaRen.Common.SyncScriptBuilder.Sql.Expressions;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName
{
    /// <summary>
    /// Contains base information about object name 
    /// </summary>
    public interface IObjectName
    {
        /// <summary>
        /// Gets statement type upon which current object was obtained (create, alter, drop etc).
        /// </summary>
        StatementType StatementType { get; }

        /// <summary>
        /// Gets type of the object of this name.
        /// </summary>
        ObjectType ObjectType { get; }

        /// <summary>
        /// Gets full name for current object.
        /// </summary>
        string ObjectName { get; }

        /// <summary>
        /// Gets full name for current object.
        /// </summary>
        string FullName { get; }

        /// <summary>
        /// Returns a collection of IObjectName structs that represents single SQL name.
        /// </summary>
        IEnumerable<IObjectName> EvalSimpleNames();
    }
}
