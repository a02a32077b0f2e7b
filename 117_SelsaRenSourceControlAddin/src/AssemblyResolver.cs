using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using SelsaRen.SourceControl.Domain;

namespace SelsaRen.SourceControl.Addin
{
    /// <summary>
    /// Provides assembly resolve capabilities for each MS extension we are taking to Visual Studio.
    /// </summary>
    internal static class AssemblyResolver
    {

        private static Dictionary<string, string> AllDlls = new Dictionary<string, string>();
        /// <summary>
        /// All assemblies referenced from our addin.
        /// </summary>
        private static readonly List<AssemblyName> m_addinAssemblies = new List<AssemblyName>();

        /// <summary>
        /// The full path to our add-in folder.
        /// </summary>
        private static readonly string m_addinFolderLocation =  Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        /// <summary>
        /// Already loaded assemblies.
        /// </summary>
        private static readonly Dictionary<string, Assembly> m_loadedAssemblies = new Dictionary<string, Assembly>();

        /// <summary>
        /// Dictionary containing assemblies being resolved and the number of attempts made to resolve each of them.
        /// </summary>
        private static readonly Dictionary<string, int> m_resolvingAssemblies = new Dictionary<string, int>();

        /// <summary>
        /// Locking mechanism while resolving assemblies
        /// </summary>
        private static readonly object m_resolvingLock = new object();

        /// <summary>
        /// An event handler representing the resolve assembly event for each MS extension we want to load in Visual Studio.
        /// </summary>
        /// <param name="sender">Event sender of type <see cref="object"/></param>
        /// <param name="args">Event arguments of type <see cref="ResolveEventArgs"/></param>
        /// <returns>An instance of the assembly of type <see cref="Assembly"/> or null if the assembly is not in the add-in folder location.</returns>
        internal static Assembly CurrentDomainAssemblyResolve(object sender, ResolveEventArgs args)
        {
            string fullAssemblyName = args.Name;
            string[] splitName = fullAssemblyName.Split(',');

            //don't try to load empty resource assemblies
            if (splitName[0].ToLower().EndsWith("resources") || splitName[0].ToLower().EndsWith("xmlserializers"))
            {
                return null;
            }

            // One lock covers both dictionaries and all file probing. Resolve events can come from
            // several threads, and nested resolves on the same thread re-enter this lock without
            // deadlocking.
            lock (m_resolvingLock)
            {
                // Names that already loaded are returned from the cache below and never probed
                // again.
                if (!m_loadedAssemblies.ContainsKey(fullAssemblyName))
                {
                    if (!m_resolvingAssemblies.ContainsKey(fullAssemblyName))
                    {
                        // A name seen for the first time starts at 2, so its first resolve goes
                        // straight to the TFS subfolder probe in case 2.
                        m_resolvingAssemblies.Add(fullAssemblyName, 2);
                    }
                    else
                    {
                        // Each repeat request for a name that has not loaded yet moves one step
                        // on. The third and later attempts fall to the default branch, which only
                        // logs and returns null. This stops a failing name from being probed over
                        // and over.
                        m_resolvingAssemblies[fullAssemblyName]++;
                    }

                    int tryLoadUsingCount = m_resolvingAssemblies[fullAssemblyName];

                    try
                    {
                        //Solving TFS
                        string directoryName = "TFS";
                        // This is the simple name, such as "Foo" from "Foo, Version=...,
                        // Culture=...". It matches splitName[0].
                        string fileName = fullAssemblyName.Split(',')[0];
                        string filePath = Path.Combine(m_addinFolderLocation, directoryName);
                        string dllFilePath = Path.Combine(m_addinFolderLocation, splitName[0] + ".dll");
                        string filePathInSubDirectory = Path.Combine(m_addinFolderLocation, directoryName, splitName[0] + ".dll");

                        Assembly loadedAssembly;

                        switch (tryLoadUsingCount)
                        {
                            // Unreachable while counts start at 2. It needs Foo.dll directly in
                            // the add-in folder and loads it by its full display name.
                            case 1:
                                if (!File.Exists(dllFilePath))
                                {
                                    //if the asm file doesn't exist, we can't load it..
                                    return null;
                                }
                                loadedAssembly = Assembly.Load(fullAssemblyName);
                                
                                break;
                            // Foo.dll must exist directly under the TFS subfolder before the
                            // search runs.
                            case 2:
                                if (!Directory.Exists(m_addinFolderLocation))
                                {
                                    //if the add-in folder doesn't exist, we can't load it..
                                    return null;
                                }

                                if (!File.Exists(filePathInSubDirectory))
                                {
                                    //if the asm file doesn't exist, we can't load it..
                                    return null;
                                }

                                AddinLogger.Instance.Info("Local path to the assembly: {0}", filePath);

                                // The recursive search takes the first file whose last path
                                // segment is exactly "Foo.dll", and the match is case-sensitive.
                                // If nothing matches, filePath still points at the TFS folder
                                // itself, and LoadFrom fails into the catch.
                                foreach (var correctFilePath in Directory.GetFiles(filePath, "*.dll", SearchOption.AllDirectories))
                                {
                                    var names = correctFilePath.Split('\\');
                                    if (string.Equals(names[names.Length - 1], fileName + ".dll"))
                                    {
                                        filePath = correctFilePath;
                                        break;
                                    }
                                }
                                loadedAssembly = Assembly.LoadFrom(filePath);

                                break;
                            default:
                                if (!File.Exists(dllFilePath) || !File.Exists(filePathInSubDirectory))
                                {
                                    //if the asm files don't exist, we can't load them..
                                    return null;
                                }

                                AddinLogger.Instance.Warning("Unable to resolve assembly '{0}'", fullAssemblyName);
                                return null;
                        }

                        // A nested resolve inside Load or LoadFrom may already have cached this
                        // name, so the cache is checked again before adding.
                        if (loadedAssembly != null && !m_loadedAssemblies.ContainsKey(fullAssemblyName))
                        {
                            m_loadedAssemblies.Add(fullAssemblyName, loadedAssembly);
                        }

                        return loadedAssembly;
                    }
                    catch (Exception ex)
                    {
                        AddinLogger.Instance.Error("Error while resolving assembly '{0}'", fullAssemblyName);
                        AddinLogger.Instance.Exception(ex);
                        return null;
                    }
                }

                // Reached only for names that are already cached.
                return m_loadedAssemblies[fullAssemblyName];
            }
        }

        /// <summary>
        /// Manages a list of all dependant addins
        /// </summary>
        internal static void LoadDependingAssemblies()
        {
            // References are collected from this add-in first and then from the Domain library,
            // and names that are already listed are skipped. Only the add-in's own list is
            // checked, so duplicates inside the Domain list are not filtered.
            const string mainAssemblyName = "SelsaRen.SourceControl.Addin.dll";

            // If the directory is null, this falls back to an empty string, and the path becomes
            // just the file name.
            var mainAssembly = Assembly.LoadFile(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty, mainAssemblyName));
            AddinLogger.Instance.Info("Referenced assemblies of {0}", mainAssembly.FullName);
            foreach (AssemblyName referencedAssembly in mainAssembly.GetReferencedAssemblies())
            {
                m_addinAssemblies.Add(referencedAssembly);
                AddinLogger.Instance.Info(referencedAssembly.FullName);
            }

            var mainLogicAssembly = Assembly.LoadFile(Path.Combine(Path.GetDirectoryName(mainAssembly.Location), "SelsaRen.SourceControl.Domain.dll"));

            List<string> addinAssemblyNamesList = m_addinAssemblies.Select(name => name.FullName).ToList();

            foreach (var mainLogicAssemblyReference in mainLogicAssembly.GetReferencedAssemblies())
            {
                if (!addinAssemblyNamesList.Contains(mainLogicAssemblyReference.FullName))
                {
                    m_addinAssemblies.Add(mainLogicAssemblyReference);
                    AddinLogger.Instance.Info(mainLogicAssemblyReference.FullName);
                }
            }
        }

        internal static void MapAllDlls()
        {
            // A file name found in several subfolders keeps only its first occurrence, so
            // ToDictionary never sees a duplicate key. The result replaces the whole map.
            AllDlls = Directory.GetFiles(m_addinFolderLocation, "*.dll", SearchOption.AllDirectories).ToList().
                GroupBy(f => Path.GetFileName(f)).Select(f => f.First()).
                ToDictionary(f => Path.GetFileName(f), f => f);
        }
    }
}
