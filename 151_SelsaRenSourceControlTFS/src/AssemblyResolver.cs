/*
 * Loads every file in a "TFS" folder beside the executing assembly with Assembly.LoadFrom.
 * SetupAssemblyResolver must run FillAssemblyList before LoadAssemblies, because loading reads
 * only the shared static name list that filling builds.
 */
using SelsaRen.Common.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace SelsaRen.SourceControl.TFS
{
    public static class AssemblyResolver
    {
        private const string ASSEMBLY_PROBING_PATH = "TFS";
        private static readonly string s_rootDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        /// <summary>
        /// This list is never cleared, so a repeated fill appends the same names again.
        /// </summary>
        private static readonly List<string> s_listOfAssemblies = new List<string>();

        /// <summary>
        /// Loads the dependency assemblies from the probing folder.
        /// </summary>
        public static void SetupAssemblyResolver()
        {
            FillAssemblyList();
            LoadAssemblies();
        }

        /// <summary>
        /// Initial assembly list to resolve.
        /// </summary>
        public static void FillAssemblyList()
        {
            //Addin assemblies
            var assemblyFilePath = Path.Combine(s_rootDirectory, ASSEMBLY_PROBING_PATH);
            // Takes every file, not just .dll files. If the folder is missing, the exception is
            // not caught here.
            var assemblies = Directory.GetFiles(assemblyFilePath);

            foreach (var css in assemblies)
            {
                var name = Path.GetFileName(new FileInfo(css).FullName);
                s_listOfAssemblies.Add(name);
            }
        }

        /// <summary>
        /// Load all initial assemblies
        /// </summary>
        public static void LoadAssemblies()
        {
            var assemblyDirectory = Path.Combine(s_rootDirectory, ASSEMBLY_PROBING_PATH);
            try
            {
                // The try surrounds the whole loop, so the first failed load ends it.
                foreach (var assembly in s_listOfAssemblies)
                {
                    Assembly.LoadFrom(Path.Combine(assemblyDirectory, assembly));
                }
            }
            catch (Exception e)
            {
                // Non-assembly files fail with this resource text and are skipped without a log
                // entry.
                if (!e.Message.Contains(Properties.Resources.ASSEMBLY_HAS_NO_MANIFEST))
                {
                    Logger.Warning("Failed to load assembly : " + e.Message);
                }
            }
        }
    }
}
