using System;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration;

namespace SelsaRen.Debug.Ssms
{
    /// <summary>
    /// Reports an unexpected error to the user
    /// </summary>
    internal static class Utils
    {
        internal static void DisplayExceptionReporter(Exception ex)
        {
            Console.Error.WriteLine(ex);
            MessageBox.Show(ServiceCache.MainShellWindow, ex.Message, "SelsaRen Debug", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
