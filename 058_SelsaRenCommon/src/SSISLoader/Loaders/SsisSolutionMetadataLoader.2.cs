/*
 * Parses Visual Studio solution files named by a file-system connection into solution metadata
 * that lists their .dtproj projects and their solution configurations. MSBuild's non-public
 * SolutionParser is reached through reflection. The static constructor resolves the types and
 * member handles once. ReadSolution creates a parser, hands it a StreamReader, calls
 * ParseSolution, and reads the projects and configurations back through those handles.
 * ConnectToFileSystem must come first; ReloadSolutionMetadata then clears and refills the shared
 * list, synchronously or on a task, and LoadingCompleted is raised once when the loop ends or
 * fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using SelsaRen.Common.SsisLoader.Connections;
using SelsaRen.Common.SsisLoader.MetadataModels;
using Path = System.IO.Path;

namespace SelsaRen.Common.SsisLoader.Loaders {
    public class SsisSolutionMetadataLoader {
        private SsisSolutionFileSystemConnection m_connection = null;
        private readonly List<SsisSolutionMetadata> m_solutionMetadataList = new List<SsisSolutionMetadata>();

        /// <summary>
        /// Volatile, so a thread polling IsLoadingInProgress sees the value written by a reload
        /// running on a task.
        /// </summary>
        private volatile bool m_isLoadingInProgress = false;

        public bool IsLoadingInProgress
        {
            get
            {
                return m_isLoadingInProgress;
            }
        }

        /// <summary>
        /// Returns the live list, which a reload clears and refills in place.
        /// </summary>
        public List<SsisSolutionMetadata> SolutionMetadataList
        {
            get
            {
                return m_solutionMetadataList;
            }
        }

        private event LoadingCompletedHandler m_loadingCompleted;

        /// <summary>
        /// Handlers are combined into the private delegate with + and removed with -.
        /// </summary>
        public event LoadingCompletedHandler LoadingCompleted {
            add {
                m_loadingCompleted = m_loadingCompleted + value;
            }
            remove {
                m_loadingCompleted = m_loadingCompleted - value;
            }
            }

        /// <summary>
        /// Reflection handles shared by every instance; all of them stay null unless all three
        /// MSBuild types resolve, and ReadSolution checks only SolutionParserType before using
        /// them.
        /// </summary>
        private static readonly Type SolutionParserType;
        private static readonly PropertyInfo SolutionReaderProperty;
        private static readonly MethodInfo ParseSolutionMethod;
        private static readonly PropertyInfo ProjectsProperty;
        private static readonly PropertyInfo SolutionConfigurationsProperty;
        private static readonly PropertyInfo ProjectNameProperty;
        private static readonly PropertyInfo RelativePathProperty;
        private static readonly PropertyInfo ProjectGuidProperty;
        private static readonly PropertyInfo ProjectTypeProperty;
        private static readonly PropertyInfo ConfigurationNameProperty;
        private static readonly PropertyInfo FullNameProperty;
        /// <summary>
        /// Holds the handle of the configuration type's PlatformName property, read into
        /// PlatformName in ReadSolution.
        /// </summary>
        private static readonly PropertyInfo Property;

        static SsisSolutionMetadataLoader() {
            // With throwOnError false, Type.GetType returns null instead of throwing when the
            // Microsoft.Build 4.0 assembly or the named type cannot be loaded.
            SolutionParserType = Type.GetType("Microsoft.Build.Construction.SolutionParser, Microsoft.Build, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            var projectType = Type.GetType("Microsoft.Build.Construction.ProjectInSolution, Microsoft.Build, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", throwOnError: false, ignoreCase: false);
            var solutionConfigurationType = Type.GetType("Microsoft.Build.Construction.ConfigurationInSolution, Microsoft.Build, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", throwOnError: false, ignoreCase: false);
            // Members are looked up as non-public instance members; GetProperty and GetMethod
            // return null for any name that is not found.
            if (SolutionParserType != null && projectType != null && solutionConfigurationType != null)
            {
                SolutionReaderProperty = SolutionParserType.GetProperty("SolutionReader", BindingFlags.NonPublic | BindingFlags.Instance);
                ProjectsProperty = SolutionParserType.GetProperty("Projects", BindingFlags.NonPublic | BindingFlags.Instance);
                ParseSolutionMethod = SolutionParserType.GetMethod("ParseSolution", BindingFlags.NonPublic | BindingFlags.Instance);
                SolutionConfigurationsProperty = SolutionParserType.GetProperty("SolutionConfigurations", BindingFlags.NonPublic | BindingFlags.Instance);
                ProjectNameProperty = projectType.GetProperty("ProjectName", BindingFlags.NonPublic | BindingFlags.Instance);
                RelativePathProperty = projectType.GetProperty("RelativePath", BindingFlags.NonPublic | BindingFlags.Instance);
                ProjectGuidProperty = projectType.GetProperty("ProjectGuid", BindingFlags.NonPublic | BindingFlags.Instance);
                ProjectTypeProperty = projectType.GetProperty("ProjectType", BindingFlags.NonPublic | BindingFlags.Instance);
                ConfigurationNameProperty = solutionConfigurationType.GetProperty("ConfigurationName", BindingFlags.NonPublic | BindingFlags.Instance);
                FullNameProperty = solutionConfigurationType.GetProperty("FullName", BindingFlags.NonPublic | BindingFlags.Instance);
                Property = solutionConfigurationType.GetProperty("PlatformName", BindingFlags.NonPublic | BindingFlags.Instance);
            }
        }

        public void ConnectToFileSystem(SsisSolutionFileSystemConnection connection) {
            m_connection = connection;
        }

        /// <summary>
        /// Throws when no connection has been set. In asynchronous mode the task is not kept, so
        /// callers rely on LoadingCompleted or IsLoadingInProgress.
        /// </summary>
        public void ReloadSolutionMetadata(bool asynchronous) {
            if (m_connection == null)
                throw new System.NullReferenceException("m_connection is null");

            if (asynchronous)
                Task.Factory.StartNew(DoSolutionMetadataReload);
            else
                DoSolutionMetadataReload();
        }

        private void DoSolutionMetadataReload() {
            m_isLoadingInProgress = true;
            try {
                // The list is cleared first, then gets one entry per file name.
                m_solutionMetadataList.Clear();
                foreach (string fileName in m_connection.FileNames)
                    m_solutionMetadataList.Add(ReadSolution(fileName));
            }
            finally {
                // Runs even when parsing a solution throws, so the flag resets and the event fires
                // once, with only the solutions read before the failure in the list.
                m_isLoadingInProgress = false;

                //by notifying after the loop has completely executed to the end, we can ensure that this notification gets raised ONLY ONE TIME
                if (m_loadingCompleted != null) { m_loadingCompleted(this, new LoadingEventArgs()); }
            }
        }

        /// <summary>
        /// Name drops the extension and Path is made absolute against the current directory; for
        /// Etl.sln run from C:\work this gives Name Etl, Path C:\work\Etl.sln and directory
        /// C:\work.
        /// </summary>
        private SsisSolutionMetadata ReadSolution(string solutionFileName) {
            var solution = new SsisSolutionMetadata();
            solution.Name = Path.GetFileNameWithoutExtension(solutionFileName);
            solution.Path = Path.GetFullPath(solutionFileName);
            var directory = Path.GetDirectoryName(solution.Path);
            // Checked before any parsing, so a missing MSBuild type surfaces as
            // InvalidOperationException with a hint about the assembly reference.
            if (SolutionParserType == null)
            {
                throw new InvalidOperationException("Can not find type 'Microsoft.Build.Construction.SolutionParser' are you missing a assembly reference to 'Microsoft.Build.dll'?");
            }
            // Creates the parser through its first non-public instance constructor, invoked with
            // no arguments.
            object obj = SolutionParserType.GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance).First().Invoke(null);
            // The reader must be assigned before ParseSolution is invoked, and the using block
            // closes the file once parsing returns, before the results are read.
            using (var reader = new StreamReader(solutionFileName))
            {
                SolutionReaderProperty.SetValue(obj, reader, null);
                ParseSolutionMethod.Invoke(obj, null);
            }

            // Projects comes back as an untyped Array, so each element is read through the cached
            // ProjectInSolution property handles.
            Array array = (Array)ProjectsProperty.GetValue(obj, null);
            for (int i = 0; i < array.Length; i++)
            {
                var item = array.GetValue(i);
                var project = new SsisSolutionProjectMetadata()
                {
                    Name = ProjectNameProperty.GetValue(item, null) as string,
                    Path = Path.Combine(directory, RelativePathProperty.GetValue(item, null) as string),
                    Guid = ProjectGuidProperty.GetValue(item, null) as string,
                    Type = ProjectTypeProperty.GetValue(item, null).ToString()
                };
                // Only projects whose extension upper-cases to .DTPROJ are kept, so a.DtProj is
                // added and b.csproj is skipped.
                if (Path.GetExtension(project.Path).ToUpper().Equals(".DTPROJ"))
                {
                    solution.Projects.Add(project);
                }
            }

            // The configurations object is read by the position of its public properties: the
            // second property is cast to int and used as the count, and the third is invoked with
            // each index j from 0 to that count.
            object value = SolutionConfigurationsProperty.GetValue(obj, null);
            PropertyInfo[] properties = value.GetType().GetProperties();
            int num = (int)properties[1].GetValue(value, null);
            for (int j = 0; j < num; j++)
            {
                // Each configuration element is read through the cached ConfigurationName,
                // FullName and PlatformName handles.
                object value2 = properties[2].GetValue(value, new object[] { j });
                solution.Configuration.Add(new SsisSolutionConfigurationMetadata()
                {
                    ConfigurationName = ConfigurationNameProperty.GetValue(value2, null) as string,
                    FullName = FullNameProperty.GetValue(value2, null) as string,
                    PlatformName = Property.GetValue(value2, null) as string
                });
            }
            return solution;
        }
    }
}
