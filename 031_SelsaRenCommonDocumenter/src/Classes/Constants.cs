namespace SelsaRen.Common.Documenter.Classes
{
    /// <summary>
    /// The placeholders of the HTML page templates that the object pages fill (the
    /// templates mark each place with an HTML comment of the placeholder's name).
    /// </summary>
    public static class Constants
    {
        public const string HTML_ANSI_NULLS = "<!--ANSI_NULLS-->";
        public const string HTML_ASSEMBLY = "<!--ASSEMBLY-->";
        public const string HTML_ASSEMBLY_CLASS = "<!--ASSEMBLY_CLASS-->";
        public const string HTML_ASSEMBLY_METHOD = "<!--ASSEMBLY_METHOD-->";
        public const string HTML_DDL = "<!--DDL-->";
        public const string HTML_DEPENDENCIES = "<!--DEPENDENCIES-->";
        public const string HTML_HREF_DATATYPES = "<!--HREF_DATATYPES-->";
        public const string HTML_HREF_DBOVERVIEW = "<!--HREF_DBOVERVIEW-->";
        public const string HTML_HREF_DEFAULTS = "<!--HREF_DEFAULTS-->";
        public const string HTML_HREF_RULES = "<!--HREF_RULES-->";
        public const string HTML_ID = "<!--ID-->";
        public const string HTML_IMAGE_DIR = "<!--IMAGE_DIR-->";
        public const string HTML_IMAGE_DIR32 = "<!--IMAGE_DIR_32-->";
        public const string HTML_IMP_TYPE = "<!--IMP_TYPE-->";
        public const string HTML_IS_DISABLED = "<!--IS_DISABLED-->";
        public const string HTML_IS_ENCRYPTED = "<!--IS_ENCRYPTED-->";
        public const string HTML_NAME = "<!--NAME-->";
        public const string HTML_NAMEHEADER = "<!--NAMEHEADER-->";
        public const string HTML_OWNERNAME = "<!--OWNERNAME-->";
        public const string HTML_QUOTED_IDENTIFIER = "<!--QUOTED_IDENTIFIER-->";
        public const string HTML_ROW_LIST = "<!--ROW_LIST-->";
        public const string HTML_TOTAL_ROWS = "<!--TOTAL_ROWS-->";
    }
}
