/*
 * Reads Visual Studio solution files into SsisSolutionMetadata, keeping only the SSIS (.dtproj)
 * projects and the solution configurations. The parsing uses non-public MSBuild types found by
 * reflection: the static constructor looks up the types and their members once, and ReadSolution
 * drives the parser through them. Callers must call ConnectToFileSystem before
 * ReloadSolutionMetadata. A reload clears SolutionMetadataList, reads every file the connection
 * lists, clears the busy flag and then raises LoadingCompleted, on the caller's thread or on a
 * pool thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using SelsaRen.Common.SsisLoader.Connections;
using SelsaRen.Common.SsisLoader.MetadataModels;

namespace SelsaRen.Common.SsisLoader.Loaders
{
    public class SsisSolutionMetadataLoader
    {
        //SolutionParser properties
        private static readonly PropertyInfo SolutionReaderProperty;
        /// <summary>
        /// These reflected members stay null if any of the three MSBuild types cannot be resolved.
        /// </summary>
        private static readonly PropertyInfo ProjectsProperty;
        private static readonly MethodInfo ParseSolutionMethod;
        private static readonly PropertyInfo SolutionConfigurationsProperty;

        //ProjectInSolution properties
        private static readonly PropertyInfo ProjectNameProperty;
        private static readonly PropertyInfo RelativePathProperty;
        private static readonly PropertyInfo ProjectGuidProperty;
        private static readonly PropertyInfo ProjectTypeProperty;

        //SolutionConfigurations properties
        private static readonly PropertyInfo ConfigurationNameProperty;
        private static readonly PropertyInfo FullNameProperty;
        /// <summary>
        /// Holds the PlatformName accessor of ConfigurationInSolution; it fills PlatformName in
        /// each configuration record.
        /// </summary>
        private static readonly PropertyInfo Property;

        //Type information
        private static readonly Type SolutionParserType;

        /// <summary>
        /// Set by ConnectToFileSystem; must be non-null before a reload.
        /// </summary>
        private SelsaRen.Common.SsisLoader.Connections.SsisSolutionFileSystemConnection m_connection = null;
        /// <summary>
        /// Volatile because an asynchronous reload writes it on a pool thread while callers may
        /// read IsLoadingInProgress on another.
        /// </summary>
        private volatile bool m_isLoadingInProgress = false;

        /// <summary>
        /// With throwOnError false, a missing Microsoft.Build 4.0 assembly leaves the types null
        /// instead of making the type initializer fail.
        /// </summary>
        static SsisSolutionMetadataLoader()
        {
            SolutionParserType =
                Type.GetType("Microsoft.Build.Construction.SolutionParser, Microsoft.Build, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            Type ProjectInSolutionType =
                Type.GetType("Microsoft.Build.Construction.ProjectInSolution, Microsoft.Build, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            Type solutionConfigurationsType =
                Type.GetType("Microsoft.Build.Construction.ConfigurationInSolution, Microsoft.Build, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);

            // Member lookups happen only when all three types resolve, so the member fields are
            // either all looked up or all left null.
            if (SolutionParserType != null && ProjectInSolutionType != null && solutionConfigurationsType != null)
            {
                // The parser's members are internal, hence NonPublic | Instance on every lookup.
                SolutionReaderProperty = SolutionParserType.GetProperty("SolutionReader", BindingFlags.NonPublic | BindingFlags.Instance);
                ProjectsProperty = SolutionParserType.GetProperty("Projects", BindingFlags.NonPublic | BindingFlags.Instance);
                ParseSolutionMethod = SolutionParserType.GetMethod("ParseSolution", BindingFlags.NonPublic | BindingFlags.Instance);
                SolutionConfigurationsProperty = SolutionParserType.GetProperty("SolutionConfigurations", BindingFlags.NonPublic | BindingFlags.Instance);

                ProjectNameProperty = ProjectInSolutionType.GetProperty("ProjectName", BindingFlags.NonPublic | BindingFlags.Instance);
                RelativePathProperty = ProjectInSolutionType.GetProperty("RelativePath", BindingFlags.NonPublic | BindingFlags.Instance);
                ProjectGuidProperty = ProjectInSolutionType.GetProperty("ProjectGuid", BindingFlags.NonPublic | BindingFlags.Instance);
                ProjectTypeProperty = ProjectInSolutionType.GetProperty("ProjectType", BindingFlags.NonPublic | BindingFlags.Instance);

                ConfigurationNameProperty = solutionConfigurationsType.GetProperty("ConfigurationName", BindingFlags.NonPublic | BindingFlags.Instance);
                FullNameProperty = solutionConfigurationsType.GetProperty("FullName", BindingFlags.NonPublic | BindingFlags.Instance);
                Property = solutionConfigurationsType.GetProperty("PlatformName", BindingFlags.NonPublic | BindingFlags.Instance);
            }
        }

        /// <summary>
        /// Is loding in progress
        /// </summary>
        public bool IsLoadingInProgress
        { 
            get
            {
                // True from the start of a reload until just before LoadingCompleted is raised.
                return m_isLoadingInProgress;
            }
        }

        /// <summary>
        /// A list holding metadata solution loader 
        /// </summary>
        public List<SsisSolutionMetadata> SolutionMetadataList { get; } = new List<SsisSolutionMetadata>();

        /// <summary>
        /// Sets the connection to SSIS solution file system
        /// </summary>
        /// <param name="connection"></param>
        public void ConnectToFileSystem(SsisSolutionFileSystemConnection connection)
        {
            // Replaces any earlier connection; the list is not reloaded until
            // ReloadSolutionMetadata is called.
            this.m_connection = connection;
        }

        /// <summary>
        /// On loading completed event
        /// </summary>
        public event LoadingCompletedHandler LoadingCompleted
        {
            add
            {
                m_loadingCompleted += value;
            }
            remove
            {
                m_loadingCompleted -= value;
            }
        }

        /// <summary>
        /// Reloads solution metadata
        /// </summary>
        /// <param name="asynchronous"></param>
        public void ReloadSolutionMetadata(bool asynchronous)
        {
            // Checked on the caller's thread, so a missing connection throws here even for an
            // asynchronous reload.
            if (m_connection == null)
            {
                throw new NullReferenceException("m_connection is null");
            }

            if (asynchronous)
            {
                // Exceptions inside the task are not observed, and the completion event is still
                // raised.
                Task.Factory.StartNew(DoSolutionMetadataReload);
            }
            else
            {
                DoSolutionMetadataReload();
            }
        }

        private void DoSolutionMetadataReload()
        {
            // Set before the list is cleared, so readers see the flag before any partial results.
            m_isLoadingInProgress = true;
            try
            {
                // Previous results are cleared so each reload starts from an empty list.
                SolutionMetadataList.Clear();
                // One unreadable solution ends the loop. The solutions read before it stay in the
                // list, and the finally block still clears the flag and raises the event.
                foreach (var solutionFileName in m_connection.FileNames)
                {
                    SolutionMetadataList.Add(ReadSolution(solutionFileName));
                }
            }
            finally
            {
                m_isLoadingInProgress = false;
                // The flag is cleared before handlers run, so a handler sees IsLoadingInProgress
                // as false.
                if (m_loadingCompleted != null)
                {
                    m_loadingCompleted(this, new LoadingEventArgs());
                }
            }
        }
        
        /// <summary>
        /// Builds one solution record. For "C:\Work\Etl.sln", Name is "Etl", Path is the full path,
        /// and project paths are resolved against "C:\Work".
        /// </summary>
        private SsisSolutionMetadata ReadSolution(string solutionFileName)
        {
            var ssisSolutionModel = new SsisSolutionMetadata();
            ssisSolutionModel.Name = Path.GetFileNameWithoutExtension(solutionFileName);
            ssisSolutionModel.Path = Path.GetFullPath(solutionFileName);

            string solutionDir = Path.GetDirectoryName(ssisSolutionModel.Path);
            
            if (SolutionParserType == null)
            {
                // Raised on each read when MSBuild is absent, rather than once at type
                // initialization.
                throw new InvalidOperationException("Can not find type 'Microsoft.Build.Construction.SolutionParser' are you missing a assembly reference to 'Microsoft.Build.dll'?");
            }
            
            // Invoke(null) passes no arguments, so the first non-public constructor must take
            // none.
            var solutionParserConstructor = SolutionParserType.GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance).First();

            // An instance of SolutionParser
            var sp = solutionParserConstructor.Invoke(null);
            using (var reader = new StreamReader(solutionFileName))
            {
                // The reader must be assigned before ParseSolution runs. It is disposed after
                // parsing, once the parser's results no longer need it.
                SolutionReaderProperty.SetValue(sp, reader, null);
                ParseSolutionMethod.Invoke(sp, null);
            }

            // An array from SolutionParser.Projects
            var projects = (Array) ProjectsProperty.GetValue(sp, null);
            for (int i = 0; i < projects.Length; i++)
            {
                var project = projects.GetValue(i);
                var projectinsolution = new SsisSolutionProjectMetadata()
                {
                    Name = ProjectNameProperty.GetValue(project, null) as string,
                    Path = Path.Combine(solutionDir, RelativePathProperty.GetValue(project, null) as string),
                    Guid = ProjectGuidProperty.GetValue(project, null) as string,
                    Type = ProjectTypeProperty.GetValue(project, null).ToString()
                };
                // Upper-casing makes the test case-insensitive; solution folders and non-SSIS
                // projects such as .csproj are dropped.
                if (Path.GetExtension(projectinsolution.Path).ToUpper().Equals(".DTPROJ"))
                {
                    ssisSolutionModel.Projects.Add(projectinsolution);
                }
            }

            // SolutionConfigurations property
            var solutionConfigurations = SolutionConfigurationsProperty.GetValue(sp, null);
            PropertyInfo[] solutionConfigurationsProperties = null;
            solutionConfigurationsProperties = solutionConfigurations.GetType().GetProperties();
            // The configuration collection is read positionally: property index 1 is taken as the
            // count and index 2 is called as an indexer with one int, so this relies on the order
            // GetProperties returns for that collection type.
            int configurationsCountInSolutionInt = (int)solutionConfigurationsProperties[1].GetValue(solutionConfigurations, null);
            for (int i = 0; i < configurationsCountInSolutionInt; i++)
            {
                var currentConfiguration = solutionConfigurationsProperties[2].GetValue(solutionConfigurations, new object[] { i });
                ssisSolutionModel.Configuration.Add(new SsisSolutionConfigurationMetadata()
                {
                    ConfigurationName = ConfigurationNameProperty.GetValue(currentConfiguration, null) as string,
                    FullName = FullNameProperty.GetValue(currentConfiguration, null) as string,
                    PlatformName = Property.GetValue(currentConfiguration, null) as string
                });
            }
            return ssisSolutionModel;
        }

        /// <summary>
        /// Backing store for LoadingCompleted, raised from the finally block of each reload.
        /// </summary>
        private event LoadingCompletedHandler m_loadingCompleted;
        
    }
}
