using System.Drawing;

namespace SelsaRen.Refactor.Properties
{
    /// <summary>
    /// The menu images of the older Refactor add-ins (this part's and 107's, which links this
    /// file). The images are missing, so each is a blank placeholder of the menu size (16x16), and the icon a blank icon.
    /// </summary>
    internal static class Graphics
    {
        internal static Icon Icon
        {
            get { return Icon.FromHandle(new Bitmap(16, 16).GetHicon()); }
        }

        internal static Bitmap CHECK_UPDATES
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap FunctionScalar
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap FunctionTable
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap HELP
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap KeyPrimaryAdd_small
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap OPTIONS
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap OneToMany_small
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap Parameters_small
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap QuailfyObjectNames_small
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap RefactorCopyCodeAs
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap RefactorCustomizeLanguages
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap RefactorScriptFormat
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap Scrtipts_small
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap SafeRename
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap contact_us_16x16
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap product_page_16x16
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap Activate
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap ChangeConnection
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap Encapsulate
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap Refactor
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap StoredProcedure
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap TableSplit_small
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap UnusedVariables_small
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap View
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap WildCardExpansion_small
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap send_logs_16x16
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap support_center_16x16
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
