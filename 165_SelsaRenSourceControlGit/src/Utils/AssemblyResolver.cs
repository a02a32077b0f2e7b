using System;
using System.IO;
using System.Reflection;

namespace SelsaRen.SourceControl.Git.Utils
{
    internal static class AssemblyResolver
    {
        private static bool s_isSetUp;

        /// <summary>
        /// Lets the Git libraries load from the folder of this assembly when the host looks elsewhere.
        /// </summary>
        internal static void SetupAssemblyResolver()
        {
            if (s_isSetUp)
            {
                return;
            }
            s_isSetUp = true;
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                string folder = Path.GetDirectoryName(typeof(AssemblyResolver).Assembly.Location);
                string path = Path.Combine(folder, new AssemblyName(args.Name).Name + ".dll");
                return File.Exists(path) ? Assembly.LoadFrom(path) : null;
            };
        }
    }
}
