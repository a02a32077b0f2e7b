using System.Drawing;

namespace SelsaRen.Audit.UI.Shared.Properties
{
    /// <summary>
    /// The SQL object images the screens name; the image files are not among the sources, so each is a blank
    /// bitmap of the size its name gives (16 pixels where it gives none).
    /// </summary>
    internal static class ImageResources
    {
        internal static Bitmap Check_Constraint_Small => new Bitmap(16, 16);
        internal static Bitmap DatabaseDisabled => new Bitmap(16, 16);
        internal static Bitmap Datatype_Small => new Bitmap(16, 16);
        internal static Bitmap Index_Small => new Bitmap(16, 16);
        internal static Bitmap Object_Default_Small => new Bitmap(16, 16);
        internal static Bitmap Object_FK_Small => new Bitmap(16, 16);
        internal static Bitmap Object_Function_Small => new Bitmap(16, 16);
        internal static Bitmap Object_Procedure_Small => new Bitmap(16, 16);
        internal static Bitmap Object_Rule_Small => new Bitmap(16, 16);
        internal static Bitmap Object_Table_Small => new Bitmap(16, 16);
        internal static Bitmap Object_Trigger_Small => new Bitmap(16, 16);
        internal static Bitmap Object_User => new Bitmap(16, 16);
        internal static Bitmap Object_View_Small => new Bitmap(16, 16);
        internal static Bitmap Objectstats_Small => new Bitmap(16, 16);
        internal static Bitmap PK_Small => new Bitmap(16, 16);
        internal static Bitmap Record => new Bitmap(16, 16);
        internal static Bitmap Schema_Small => new Bitmap(16, 16);
        internal static Bitmap Sequence_Small => new Bitmap(16, 16);
        internal static Bitmap Window => new Bitmap(16, 16);
    }
}
