/*
 * Compiles each property expression, invokes it on the instance, and formats the Meta.GetName
 * result as {0} and the value as {1}. The pieces are then concatenated in list order.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace SelsaRen.Comply.Shared.DotNet
{
    public class DataFormatting
    {
        public const string FILENAME_DATE_FORMAT = "yyyy-MM-dd HH-mm-ss";

        public static string FormatPropertyList<T>(string formatString, Expression<Func<T, object>>[] propertyList, T instance)
        {
            var propFunctions = propertyList
                .Select(property => String.Format(formatString, Meta.GetName<T>(property), property.Compile()(instance)))
                .ToArray();

            return String.Join("", propFunctions);
        }
    }
}
