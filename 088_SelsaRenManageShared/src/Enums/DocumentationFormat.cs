namespace SelsaRen.Manage.Shared.Enums
{
    /// <summary>
    /// Option or currently set format by user for documentation
    /// </summary>
    public enum DocumentationFormat
    {
        /// <summary>
        /// Zero value, so an unset format reads as CHM.
        /// </summary>
        CHM,
        HTML,
        DOC,
        DOCX,
        PDF
    }
}
