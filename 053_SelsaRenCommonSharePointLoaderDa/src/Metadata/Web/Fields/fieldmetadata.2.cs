/*
 * Enumerations for field settings: choice and date display formats, composite index eligibility,
 * people picker selection, item menu state, number decimals, preview size, relationship delete
 * behavior, rich text mode and URL display. Each member has an explicit value, so casting to or
 * from int yields exactly these numbers.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Web.Fields
{
    public enum ChoiceFormatType
    {
      Dropdown = 0,
      RadioButtons = 1,
    }

    public enum CompositeIndexableStatus
    {
      NotCompositeIndexable = 0,
      AsLastFieldInIndex = 1,
      AsAnyFieldInIndex = 2,
    }

    public enum DateTimeFieldFormatType
    {
      DateOnly = 0,
      DateTime = 1,
    }

    public enum DateTimeFieldFriendlyFormatType
    {
      Unspecified = 0,
      Disabled = 1,
      Relative = 2,
    }

    public enum FieldUserSelectionMode
    {
      PeopleOnly = 0,
      PeopleAndGroups = 1,
    }

    public enum ListItemMenuState
    {
      Allowed = 0,
      Required = 1,
      Prohibited = 2,
    }

    public enum NumberFormatTypes
    {
      /// <summary>
      /// Automatic is -1, outside the 0 to 5 range where each value equals the decimal count in its
      /// name, e.g. (int)TwoDecimals is 2.
      /// </summary>
      Automatic = -1,
      NoDecimal = 0,
      OneDecimal = 1,
      TwoDecimals = 2,
      ThreeDecimals = 3,
      FourDecimals = 4,
      FiveDecimals = 5,
    }

    public enum PreviewValueSize
    {
      Small = 0,
      Medium = 1,
      Large = 2,
      ExtraLarge = 3,
    }

    public enum RelationshipDeleteBehavior
    {
      None = 0,
      Cascade = 1,
      Restrict = 2,
    }

    public enum RichTextMode
    {
      Compatible = 0,
      FullHtml = 1,
      HtmlAsXml = 2,
      ThemeHtml = 3,
    }

    public enum UrlFieldFormatType
    {
      Hyperlink = 0,
      Image = 1,
    }
}
