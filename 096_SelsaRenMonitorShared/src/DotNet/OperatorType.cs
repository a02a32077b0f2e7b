using System.ComponentModel;
using System.Linq.Expressions;

namespace SelsaRen.Monitor.Shared.DotNet
{
    /// <summary>
    /// SQL comparison operators of the expression node types that Meta.GetNameValue reads.
    /// </summary>
    public enum OperatorType
    {
        [Description("=")]Equal = ExpressionType.Equal,
        [Description("<>")]NotEqual = ExpressionType.NotEqual,
        [Description(">")]GreaterThan = ExpressionType.GreaterThan,
        [Description(">=")]GreaterThanOrEqual = ExpressionType.GreaterThanOrEqual,
        [Description("<")]LessThan = ExpressionType.LessThan,
        [Description("<=")]LessThanOrEqual = ExpressionType.LessThanOrEqual
    }
}
