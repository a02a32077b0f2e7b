namespace SelsaRen.Defrag.UI.ViewModels
{
    /// <summary>
    /// Used as values for the grid export type
    /// </summary>
    public enum ExportSettingsType
    {
        /// <summary>
        /// Only three formats, unlike the other export enums, which also list CSV and XML.
        /// </summary>
        PDF,
        HTML,
        Image
    }
}
