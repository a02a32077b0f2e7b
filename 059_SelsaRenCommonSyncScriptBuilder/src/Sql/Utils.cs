/*
 * Finds expression classes by reflection: classes in BaseExpression's assembly and exact namespace
 * whose names end in "Expression", minus five that are excluded by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.SyncScriptBuilder.Sql.Expressions;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

namespace SelsaRen.Common.SyncScriptBuilder.Sql
{
    public static class Utils
    {
        internal const string EXPRESSION_SUFFIX = "Expression";

        public static IEnumerable<Type> GetExpressionsTypes()
        {
            var types = GetAllClassTypes(typeof(BaseExpression), EXPRESSION_SUFFIX);
            // The bases and the empty, unknown and expected-existence expressions also end in the
            // suffix, so they are dropped here by name.
            var excludedExpressions = new List<string>
                                          {
                                              typeof(BaseExpression).Name,
                                              typeof(BaseAlterExpression).Name,
                                              typeof(ExpectedExistenceOfExpression).Name,
                                              typeof(EmptyExpression).Name, 
                                              typeof(UnknownExpression).Name
                                          };

            // Deferred: the assembly scan and the filter run again on each enumeration.
            return types.Where(type => !excludedExpressions.Contains(type.Name));
        }

        /// <summary>
        /// namespaceType gives both the assembly and the namespace; the namespace must match
        /// exactly, so nested namespaces are not searched.
        /// </summary>
        internal static IEnumerable<Type> GetAllClassTypes(Type namespaceType, string typeSuffix)
        {
            var typeNamespace = namespaceType.Namespace;

            return namespaceType
                .Assembly
                .GetTypes()
                .Where(t => t.IsClass && t.Namespace.Equals(typeNamespace) && t.Name.EndsWith(typeSuffix));
        }
    }
}
