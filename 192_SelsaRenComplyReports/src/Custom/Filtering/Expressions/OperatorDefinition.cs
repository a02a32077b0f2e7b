/*
 * Defines the comparison operators a custom filter can use, pairing each OperatorTypes value with
 * a short symbol and a composite format string for SQL text. Lookups by name scan the static List
 * and compare against each entry's enum name. FriendlyName hands the enum name and the
 * OperatorTypeNames resources to StringHelper for a display label. Between is the only entry whose
 * format has a third placeholder, so formatting it needs two bound values.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply.Reports.Common.Resources;

namespace SelsaRen.Comply.Reports.Custom.Filtering.Expressions
{
    public class OperatorDefinition
    {
        public string Symbol { get; set; }

        public string SqlFormatString { get; set; }
        public OperatorTypes Type { get; set; }

        public string FriendlyName
        {
            get { return StringHelper.GetFriendlyName(Type.ToString(), OperatorTypeNames.ResourceManager); }
        }

        public static OperatorDefinition GetOperatorDefinitionFromString(string operatorTypeName)
        {
            // A linear search with case-sensitive, ordinal string equality on the enum name:
            // "Equal" matches, "equal" does not. FirstOrDefault returns null when no entry
            // matches.
            return
                List.Where(type => type.Type.ToString() == operatorTypeName).FirstOrDefault();
        }

        /// <summary>
        ///     Obtain the operator type for the given string representation.
        /// </summary>
        /// <param name="operatorTypeString"></param>
        /// <returns></returns>
        public static OperatorTypes GetOperatorTypeFromString(string operatorTypeString)
        {
            // If no entry matches the name, the lookup returns null and reading Type throws
            // NullReferenceException.
            return GetOperatorDefinitionFromString(operatorTypeString).Type;
        }

        /// <summary>
        /// The string form is the symbol alone, for example "!*" for NotLike or ".." for Between.
        /// </summary>
        public override string ToString()
        {
            return Symbol;
        }

        /// <summary>
        /// Holds seven entries, one for each operator shown. Any OperatorTypes value that is absent
        /// here can't be found by the lookups above. The list is public and mutable, so entries
        /// added at run time are also found by the lookups.
        /// </summary>
        public static List<OperatorDefinition> List = new List<OperatorDefinition>
                                                          {
                                                              new OperatorDefinition
                                                                  {
                                                                      Type = OperatorTypes.Equal,
                                                                      Symbol = "=",
                                                                      SqlFormatString = "{0} = {1}"
                                                                  },
                                                              new OperatorDefinition
                                                                  {
                                                                      Type = OperatorTypes.NotEqual,
                                                                      Symbol = "!=",
                                                                      SqlFormatString = "NOT {0} = {1}"
                                                                  },
                                                              new OperatorDefinition
                                                                  {
                                                                      Type = OperatorTypes.GreaterThan,
                                                                      Symbol = ">",
                                                                      SqlFormatString = "{0} > {1}"
                                                                  },
                                                              new OperatorDefinition
                                                                  {
                                                                      Type = OperatorTypes.LessThan,
                                                                      Symbol = "<",
                                                                      SqlFormatString = "{0} < {1}"
                                                                  },
                                                              new OperatorDefinition
                                                                  {
                                                                      Type = OperatorTypes.Like,
                                                                      Symbol = "*",
                                                                      SqlFormatString = "{0} LIKE {1}"
                                                                  },
                                                              new OperatorDefinition
                                                                  {
                                                                      Type = OperatorTypes.NotLike,
                                                                      Symbol = "!*",
                                                                      SqlFormatString = "NOT {0} LIKE {1}"
                                                                  },
                                                              new OperatorDefinition
                                                                  {
                                                                      Type = OperatorTypes.Between,
                                                                      Symbol = "..",
                                                                      SqlFormatString = "{0} BETWEEN {1} AND {2}"
                                                                  }
                                                          };
    }
}
