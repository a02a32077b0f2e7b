using System.Collections.Generic;
using SelsaRen.Common.SyncScriptBuilder.Sql.Expressions;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Visitors
{
    /// <summary>
    /// The base sql visitor with helper methods.
    ///<para>Use this base class to create visitors responsible for SQL extraction.</para>
    /// </summary>
    internal class BaseSqlFragmentVisitor : TSqlFragmentVisitor
    {        
        #region Properties

        /// <summary>
        /// Each read returns a new empty list, so anything added to it is lost; derived visitors
        /// override this to expose what they collected.
        /// </summary>
        internal virtual IList<BaseExpression> Expressions { get { return new List<BaseExpression>(); } }
        

        #endregion

    }
}
