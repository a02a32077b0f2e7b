/*
 * Global flag: BeginUpdate turns drawing off and EndUpdate turns it back on; nested calls are not
 * counted.
 */
namespace SelsaRen.Common.DependencyExplorer.Utils
{
    class UtilDrawGraph
    {
        public static bool DrawEnabled { get; private set; } = true;

        public static void BeginUpdate() => DrawEnabled = false;

        public static void EndUpdate() => DrawEnabled = true;
    }
}
