using System.Reflection;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Documenter.Classes.Console;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.DocumenterConsole
{
    /// <summary>
    /// The documenter's command line: the product is named, and its arguments go to DocConsole, over a new project.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            ProductInfo.Instance.Initialize(SelsaRenProductId.Doc, Assembly.GetExecutingAssembly().GetName().Version);
            DocCommon.GuiMode = false;
            // the console the run's progress lines are written through
            DocCommon.AppConsole = new DocConsole(new DocProject());
            return DocCommon.AppConsole.Process(args);
        }
    }
}
