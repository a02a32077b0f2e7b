// Stand-in for PhantomJS, the headless browser the monitor's PDF export starts with its export script: the page
// the script is given is printed to the PDF file it is given by Debian's headless Chromium.
using System;
using System.Diagnostics;
using System.IO;

namespace PhantomJs
{
    internal static class Program
    {
        /// <summary>
        /// phantomjs &lt;script&gt; &lt;page url&gt; &lt;pdf path&gt; [script arguments...]: the exit code is Chromium's.
        /// </summary>
        private static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("Usage: phantomjs <script> <page url> <pdf path> [arguments...]");
                return 1;
            }
            // The program names its files the Windows way; here the separators become '/'.
            var page = Path.DirectorySeparatorChar == '/' ? args[1].Replace('\\', '/') : args[1];
            var pdf = Path.DirectorySeparatorChar == '/' ? args[2].Replace('\\', '/') : args[2];
            var profile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(profile);
            try
            {
                var start = new ProcessStartInfo("chromium",
                    "--headless --no-sandbox --disable-gpu --disable-background-networking --no-first-run" +
                    " \"--user-data-dir=" + profile + "\" \"--print-to-pdf=" + pdf + "\" \"" + page + "\"")
                {
                    UseShellExecute = false
                };
                using (var chromium = Process.Start(start))
                {
                    chromium.WaitForExit();
                    return chromium.ExitCode;
                }
            }
            finally
            {
                Directory.Delete(profile, true);
            }
        }
    }
}
