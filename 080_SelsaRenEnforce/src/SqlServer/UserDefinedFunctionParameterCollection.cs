/*
 * Builds the parameter list of one function wrapper from its scripter function's parameters, in
 * the order the scripter enumerates them. Each Parameter receives the function and the function's
 * Parent.
 */
using SelsaRen.Common.Scripting;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// 
    /// </summary>
    public sealed class UserDefinedFunctionParameterCollection : SqlObjectsBase<Parameter>
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="ownerUdf"></param>
        internal UserDefinedFunctionParameterCollection(UserDefinedFunction ownerUdf)
        {
            Parent = ownerUdf;

            // Parent must be assigned before the loop, because the loop reads its ScripterFunction
            // and Parent.
            foreach (Sql2005Parameter param in Parent.ScripterFunction.Parameters)
            {
                Add(new Parameter(param, Parent, Parent.Parent));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public Parameter ActiveParameter
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public UserDefinedFunction Parent
        {
            get;
            private set;
        }
    }
}
