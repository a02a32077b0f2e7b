using Microsoft.SharePoint;
using System;
using System.Diagnostics.CodeAnalysis;

using SelsaRen.Common.SharePointLoader.Code;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Web.Fields
{
    /// <summary>
    /// Calculated field. The output settings describe the formula's result, not any stored input.
    /// </summary>
    public class FieldCalculated : FieldMetadata
    {
        public FieldCalculated(object spObject) : base(spObject)
        {
        }


        /// <summary>
        /// The SPCurrencyFormatType type specifies how a currency value is displayed
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Ignore]
        [Obsolete("Not used in SharePoint 2010, 2013 and 2016")]
        internal object Currency { get; set; }
        /// <summary>Gets a value that specifies the date and time format used when the value of a datetime value type is calculated by using a formula.</summary>
        /// <returns>An enumeration value of type DateTimeFieldFormatType.</returns>
        public DateTimeFieldFormatType DateFormat { get; internal set; }
        /// <summary>
        /// Gets a value that specifies the number format to use when the formula results in a number value.
        /// </summary>
        public NumberFormatTypes DisplayFormat { get; internal set; }
        /// <summary>Gets a value that specifies the type of data returned by the formula.</summary>
        /// <returns>An enumeration value of type FieldType.</returns>
        public FieldType OutputType { get; internal set; }
     
    }
}
