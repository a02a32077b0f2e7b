/*
 * Exposes the add-in's toolbar and menu bitmaps as static properties grouped by feature:
 * refactoring, formatting, clean up and encapsulation. Each property returns an image from one of
 * three resource classes, either the add-in's own resources or the shared common and SQL icon
 * sets. Callers get images by feature name, without needing to know which resource class holds
 * them.
 */
using System.Drawing;
using SelsaRen.Refactor;
using SelsaRen.Refactor.Properties;
using SelsaRen.Common.Formatting.UI.Properties;

namespace SelsaRen.Refactor
{
    public static class Icons
    {
        #region Refactoring icons

        public static Bitmap SplitTable => Resources.Split_table_16;
        /// <summary>
        /// Some features reuse shared images instead of add-in resources, for example rename from
        /// the common set and the encapsulate icons from the SQL set.
        /// </summary>
        public static Bitmap SafeRename => CommonIcons.Rename_16;
        public static Bitmap AddSurrogateKey => Resources.Add_surrogate_key_16;
        public static Bitmap ChangeParameters => Resources.Change_parameters_16;
        public static Bitmap ReplaceOneToMany => Resources.Replace_one_to_many_16;

        #endregion

        #region Formatting icons

        public static Bitmap FormatObjects => Resources.Format_objects_16;
        public static Bitmap FormatPainter => SqlIcons.Format_Painter;
        public static Bitmap FormatSqlScripts => CommonIcons.Scripts_16;
        public static Bitmap Obfuscate => Resources.Obfuscate_16;
        public static Bitmap LanguageOptions => Resources.Language_options_16;

        #endregion

        #region Clean Up icons

        public static Bitmap UnusedVariablesAndParameters => Resources.Unused_variables_16;
        public static Bitmap WildcardExpansion => Resources.Wildcard_expansion_16;
        public static Bitmap QuailfyObjectNames => Resources.Quailfy_object_names_16;

        #endregion

        #region Encapsulate icons

        public static Bitmap EncapsulateStoredProcedure => SqlIcons.Procedure_16;
        public static Bitmap EncapsulateScalarInlineFunction => SqlIcons.Scalar_inline_function_16;
        public static Bitmap EncapsulateTableInlineFunction => SqlIcons.Table_inline_function_16;
        public static Bitmap EncapsulateView => SqlIcons.View_16;

        #endregion
    }
}
