namespace SelsaRen.Common.SharePointLoader.Code
{
    /// <summary>
    /// Field type of a list field; BaseMetadata fills it by name from the SharePoint field's type.
    /// </summary>
    public enum FieldType
    {
        Invalid, Integer, Text, Note, DateTime, Counter, Choice, Lookup, Boolean, Number, Currency, URL, Computed,
        Threading, Guid, MultiChoice, GridChoice, Calculated, File, Attachments, User, Recurrence, CrossProjectLink,
        ModStat, Error, ContentTypeId, PageSeparator, ThreadIndex, WorkflowStatus, AllDayEvent, WorkflowEventType,
        Geolocation, OutcomeChoice, MaxItems
    }

    /// <summary>
    /// Calendar of a date and time field; BaseMetadata fills it by name from the SharePoint field's calendar type.
    /// </summary>
    public enum CalendarType
    {
        None, Gregorian, Japan, Taiwan, Korea, Hijri, Thai, Hebrew, GregorianMEFrench, GregorianArabic,
        GregorianXLITEnglish, GregorianXLITFrench, KoreaJapanLunar, ChineseLunar, SakaEra, UmAlQura
    }
}
