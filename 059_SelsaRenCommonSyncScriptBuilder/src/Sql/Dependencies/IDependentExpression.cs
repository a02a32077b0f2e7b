/*
 * Pairs a referenced object name with a settable flag saying whether it is expected to exist.
 */
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Dependencies
{
    public interface IDependentExpression
    {
        IObjectName Name { get; }

        bool IsExpectedToExistDependency { get; set; }
    }
}
