using SelsaRen.Comply.Reports.Common.Enums;
using SelsaRen.Comply.Reports.Common.Resources;
using SelsaRen.Comply.Reports.Shared.Columns;
using SelsaRen.Comply.Shared.Types;

namespace SelsaRen.Comply.Reports.Common
{
    /// <summary>
    /// A filter on one report parameter, holding one or more values.
    /// </summary>
    public class ReportFilter
    {
        /// <summary>
        ///     Initialize a new instance of the report filter object.
        /// </summary>
        /// <param name="parameterType">
        /// </param>
        /// <param name="value">
        /// </param>
        public ReportFilter(ParameterType parameterType, object value)
        {
            ParameterType = parameterType;
            // The single value is wrapped in an array so Value and Values behave the same for both
            // constructors.
            Values = new[] { value };
        }

        /// <summary>
        ///     The constructor that accepts multiple values for a filter.
        /// </summary>
        /// <param name="parameterType"></param>
        /// <param name="values"></param>
        public ReportFilter(ParameterType parameterType, object[] values)
        {
            ParameterType = parameterType;
            Values = values;
        }

        public ParameterType ParameterType { get; private set; }

        /// <summary>
        ///     Returns the actual parameter object.
        /// </summary>
        public Parameter Parameter
        {
            // Throws KeyNotFoundException for a ParameterType not listed in Parameter.List.
            get { return Common.Parameter.Dictionary[ParameterType]; }
        }

        /// <summary>
        ///     Gives us the first filter value.
        /// </summary>
        public object Value { get { return Values[0]; } }

        /// <summary>
        /// Value reads element 0, so an empty array makes Value throw IndexOutOfRangeException.
        /// </summary>
        public object[] Values { get; set; }
    }
}
