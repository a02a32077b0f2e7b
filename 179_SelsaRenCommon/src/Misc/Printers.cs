/*
 * Reports whether any printer is installed and, when none is, tells the user with a warning box if
 * the static IsGUIMode flag is true, or on the console otherwise. That flag is shared static
 * state, so it must be set before CheckPrintersInstalled runs.
 */
using System;
using System.Drawing.Printing;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.Misc
{
    public static class Printers
    {
        public static bool IsGUIMode = true;
        public const string NoPrinters = "There are no installed printers.";

        public static bool IsPrintersInstalled()
        {
            // Any exception while listing the printers counts as none installed, so callers get
            // false instead of an exception.
            try
            {
                return PrinterSettings.InstalledPrinters.Count > 0;
            }
            catch(Exception)
            {
                return false;
            }
        }

        #region CheckPrintersInstalled
        /// <summary>
        /// Checks the printers installed.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is installed; otherwise, <c>false</c>.
        /// </returns>
        public static bool CheckPrintersInstalled()
        {
            bool installed = IsPrintersInstalled();

            if (!installed)
            {
                if (IsGUIMode)
                {
                    MetroMessage.Warning(null, NoPrinters, System.Windows.Forms.MessageBoxButtons.OK);
                    return installed;
                }
                else
                {
                    Console.WriteLine(NoPrinters);
                }
                return installed;
            }

            return installed;
        }
        #endregion

    }
}
