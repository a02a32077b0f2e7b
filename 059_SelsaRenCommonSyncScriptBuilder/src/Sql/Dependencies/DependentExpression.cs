/*
 * Records a dependency on a database object by name, built from a name or an existing expression,
 * with a settable flag for whether that object should already exist.
 */
using SelsaRen.Common.SyncScriptBuilder.Sql.Expressions;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Dependencies
{
    internal class DependentExpression: IDependentExpression
    {
        #region Properties
        
        public IObjectName Name { get; internal set; }
        
        public bool IsExpectedToExistDependency { get; set; }
        
        #endregion

        #region Constructor

        public DependentExpression(IObjectName name)
        {
            Name = name;
        }

        /// <summary>
        /// Keeps only the expression's name, not the expression itself.
        /// </summary>
        public DependentExpression(BaseExpression expression)
        {
            Name = expression.Name;
        }

        #endregion
    }
}
