/*
 * Gathers the add-in's command bitmaps behind action names, so callers ask for AutoComplete or
 * CopyResultsAsCsv rather than a resource. Most come from this project's Resources; the refresh,
 * navigate, export and insert images come from the shared CommonIcons class.
 */
namespace SelsaRen.Complete
{
    using Properties;
    using System.Drawing;

	/// <summary>
	/// Each property is expression-bodied, so every access reads the underlying resource property
	/// again rather than holding a cached Bitmap.
	/// </summary>
	public static class Icons
    {
        public static Bitmap AutoComplete => Resources.Autocomplete_16;
        public static Bitmap AutoReplace => Resources.Autoreplacement_16;
        public static Bitmap RefreshCache => SelsaRen.Common.Formatting.UI.Properties.CommonIcons.Refresh_16;
        public static Bitmap NewSnippet => Resources.Snippet_new_16;
        public static Bitmap InsertSnippet => Resources.Snippet_insert_16;
        public static Bitmap NavigateToObject => SelsaRen.Common.Formatting.UI.Properties.CommonIcons.Navigate_to_object_16;
        public static Bitmap AssignAutoreplacement => Resources.Autoreplacement_add_16;
        public static Bitmap CopyResultsAsCsv => SelsaRen.Common.Formatting.UI.Properties.CommonIcons.Export_CSV;
        public static Bitmap CopyResultsAsXml => SelsaRen.Common.Formatting.UI.Properties.CommonIcons.Export_XML;
        public static Bitmap CopyResultsAsHtml => SelsaRen.Common.Formatting.UI.Properties.CommonIcons.Export_HTML;
        /// <summary>
        /// The IN-clause and INSERT-statement copy commands reuse the shared column and row insert
        /// images rather than having images of their own.
        /// </summary>
        public static Bitmap CopyResultsAsInClause => SelsaRen.Common.Formatting.UI.Properties.CommonIcons.Columns_Insert;
        public static Bitmap CopyResultsAsInsertIntoStatement => SelsaRen.Common.Formatting.UI.Properties.CommonIcons.Rows_Insert;
        public static Bitmap SearchResults => Resources.Search_results;
        public static Bitmap RestoreWorkspace => Resources.Restore_workspace_16;
        public static Bitmap TabNavigation => Resources.Tab_navigation_16;
        public static Bitmap CodeStructure => Resources.Code_structure_16;
        public static Bitmap GoToObject => Resources.Go_to_object_16;
        public static Bitmap TestMode => Resources.Test_mode_16;
        public static Bitmap ExecutedQueries => Resources.Executed_Queries_16;
        public static Bitmap ObjectsSum => Resources.Objects_sum_16;
}
}
