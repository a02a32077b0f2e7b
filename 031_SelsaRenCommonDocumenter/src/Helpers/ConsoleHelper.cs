/*
 * Stores the command-line arguments and derives batch or GUI mode from them; also holds a settable
 * verbose-output callback.
 */
using SelsaRen.Common.Documenter.Classes;

namespace SelsaRen.Common.Documenter.Helpers
{
    public static class ConsoleHelper
    {
        private static string[] s_commandLineParams;

        public static string[] CommandLineParams
        {
            set { s_commandLineParams = value; }
            get { return s_commandLineParams; }
        }

        /// <summary>
        /// Null or empty arguments mean GUI mode.
        /// </summary>
        public static bool IsBatchMode => CommandLineParams?.Length > 0 && !DocCommon.GuiMode;

        public static bool IsGuiMode => !IsBatchMode;

        public delegate void WriteVerboseLine(string str);

        public static WriteVerboseLine WriteVerboseLn;
    }
}
