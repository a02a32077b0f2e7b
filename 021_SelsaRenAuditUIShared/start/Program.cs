using System;
using SelsaRen.Audit.UI.Shared;

namespace SelsaRen.Audit.UI
{
    /// <summary>
    /// The audit console's start, which the repository lacks: the shortest one its library implies, the main form run
    /// through ApplicationInitialization.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            SelsaRen.Comply.Shared.Helpers.ProductUrl.InitializeProductInfo(typeof(Program).Assembly);
            return ApplicationInitialization.RunApplication<MainForm>(args, "SelsaRen Audit");
        }
    }
}
