using System;
using System.Windows.Forms;

namespace SelsaRen.MergeDiffExternalView
{
    static class Program
    {
        /// <summary>
        /// Shows the differences of two script files: SelsaRen.MergeDiffExternalView.exe "left file" "right file"
        /// "left header" "right header".
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            string localScript = args.Length > 0 ? args[0] : null;
            string remoteScript = args.Length > 1 ? args[1] : null;
            string localHeader = args.Length > 2 ? args[2] : string.Empty;
            string remoteHeader = args.Length > 3 ? args[3] : string.Empty;

            Application.Run(new ExternalMergeDiff(localScript, remoteScript, localHeader, remoteHeader));
        }
    }
}
