using SelsaRen.Common.SharePointLoader.Code;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Web.Fields
{
    /// <summary>
    /// Date and time field.
    /// </summary>
    public class FieldDateTime : FieldMetadata
    {
        public FieldDateTime(object spObject) : base(spObject)
        {
        }


        /// <summary>Gets or sets the calendar type when adjusting the DateFormat to be displayed.</summary>
        /// <returns>An enumeration value of type CalendarType.</returns>
        public CalendarType CalendarType { get; internal set; }
        /// <summary>Gets a value that specifies the style used when displaying a datetime field value.</summary>
        /// <returns>An enumeration value of type DateTimeFieldFormatType.</returns>
        public DateTimeFieldFormatType DisplayFormat { get; internal set; }
        /// <summary>Gets a value that specifies whether the display format of a datetime field is displayed friendly (for example, "3 Hours Ago") or in the standard date and time format (for example, "1/21/94 8:30 AM").</summary>
        /// <returns>An enumeration value of type DateTimeFieldFriendlyFormatType.</returns>
        public DateTimeFieldFriendlyFormatType FriendlyDisplayFormat { get; internal set; }
    }
}
