/*
 * Placeholder expression with no statement, standing for an object that is expected to exist under
 * the given name.
 */
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    internal class ExpectedExistenceOfExpression : BaseExpression
    {
        public ExpectedExistenceOfExpression(IObjectName qualifiedName)
            : base(null, qualifiedName, qualifiedName.ObjectType)
        {
        }
    }
}
