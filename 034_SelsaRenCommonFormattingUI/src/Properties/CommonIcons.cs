// The image resources the option controls show; the images are missing, so each is a blank placeholder of its size.
using System.Drawing;

namespace SelsaRen.Common.Formatting.UI.Properties
{
    internal class CommonIcons
    {
        internal static Bitmap Folder_Open_16 => new Bitmap(16, 16);

        internal static Bitmap Folder_Open_24 => new Bitmap(24, 24);

        internal static Bitmap Folder_Open_32 => new Bitmap(32, 32);

        internal static Bitmap Folder_Open_48 => new Bitmap(48, 48);

        internal static Bitmap Folder_Open_64 => new Bitmap(64, 64);

        internal static Bitmap Tip_16 => new Bitmap(16, 16);

        internal static Bitmap Maximize_16 => new Bitmap(16, 16);

        internal static Bitmap Add_16 => new Bitmap(16, 16);

        internal static Bitmap Check_16 => new Bitmap(16, 16);

        internal static Bitmap Colapse_all_16 => new Bitmap(16, 16);

        internal static Bitmap Copy_16 => new Bitmap(16, 16);

        internal static Bitmap Delete_16 => new Bitmap(16, 16);

        internal static Bitmap Edit_16 => new Bitmap(16, 16);

        internal static Bitmap Expand_all_16 => new Bitmap(16, 16);

        internal static Bitmap Folder_close_16 => new Bitmap(16, 16);

        internal static Bitmap Hard_drive_16 => new Bitmap(16, 16);

        internal static Bitmap Info_16 => new Bitmap(16, 16);

        internal static Bitmap Namespace_16 => new Bitmap(16, 16);

        internal static Bitmap PC_16 => new Bitmap(16, 16);

        internal static Bitmap Repeat => new Bitmap(16, 16);

        internal static Bitmap Sql_file_16 => new Bitmap(16, 16);

        internal static Bitmap Warning_red_16 => new Bitmap(16, 16);

        internal static Bitmap Warning_yellow_16 => new Bitmap(16, 16);

        internal static Icon Warning_yellow_icon_16 => Icon.FromHandle(new Bitmap(16, 16).GetHicon());

        internal static Bitmap Options_16 => new Bitmap(16, 16);

        internal static Bitmap Help_16 => new Bitmap(16, 16);

        internal static Bitmap Send_logs_16 => new Bitmap(16, 16);

        internal static Bitmap Support_center_16 => new Bitmap(16, 16);

        internal static Bitmap Product_Page_16 => new Bitmap(16, 16);

        internal static Bitmap About_16 => new Bitmap(16, 16);

        internal static Bitmap Contact_us_16 => new Bitmap(16, 16);

        internal static Bitmap Check_updates_16 => new Bitmap(16, 16);

        internal static Bitmap SelsaRen_16 => new Bitmap(16, 16);

        internal static Bitmap Server_16 => new Bitmap(16, 16);

        /// <summary>The SQL language definition of the script editors; the resource is missing, so it is empty.</summary>
        internal static string SQLEditor => string.Empty;
    }
}
