/*
 * Static entry point through which callers reach the loaded project, its server parser,
 * per-database scripters and SQL highlighting; the project and parser are read from
 * EngineInterfaceInitalizer. InitializeProject builds a project from a file, initializes each data
 * source and processes the project. InitializeOutputType loads a documenter type by reflection and
 * keeps the instance for CurrentDocumenter.
 */
using SelsaRen.Common.Documenter.Classes.Console;
using SelsaRen.Common.Documenter.Classes.DataSources;
using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Scripting;
using System;
using System.Windows.Forms;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Logging;
using System.Threading;
using SelsaRen.Common.Documenter.Classes;
using System.Reflection;
using SelsaRen.Common.Documenter.Classes.Options;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Classes
{
	public static class EngineInterface
	{
		private static Documenter s_currentDocumenter;

		private static string s_documenterAssembly = string.Empty;

		public static string DocumenterClass
		{
			get;
			set;
		} = string.Empty;

		internal static Documenter CurrentDocumenter => s_currentDocumenter;

		public static string DocumenterAssembly
		{
			get
			{
				return EngineInterface.s_documenterAssembly;
			}
			set
			{
				EngineInterface.s_documenterAssembly = value;
			}
		}

		public static bool IsValid => EngineInterfaceInitalizer.Initialized;

		public static ServerParser Parser => EngineInterfaceInitalizer.Parser;

		public static DocProject Project => EngineInterfaceInitalizer.Project;

		/// <summary>
		/// Matches server and database names case-insensitively by lowercasing them in the current
		/// culture, and returns the first matching database's scripter. A server with the right
		/// name but without the database does not end the search, and null means no match.
		/// </summary>
		public static SelsaRen.Common.Scripting.Scripting GetScripter(string serverName, string dbName)
		{
			foreach (Instance server in EngineInterface.Project.Servers)
			{
				if (server.ServerName.ToLower(Thread.CurrentThread.CurrentCulture) == serverName.ToLower(Thread.CurrentThread.CurrentCulture))
				{
					foreach (string databaseName in server.Databases.Keys)
					{
						if (databaseName.ToLower(Thread.CurrentThread.CurrentCulture) == dbName.ToLower(Thread.CurrentThread.CurrentCulture))
						{
							return server.Databases[databaseName].DbScripting;
						}
					}
				}
			}
			return null;
		}

		public static Instance GetServerInstance(string serverName)
		{
			foreach (Instance server in EngineInterface.Project.Servers)
			{
				if (server.ServerName.ToLower(CultureInfo.CurrentCulture) == serverName.ToLower(CultureInfo.CurrentCulture))
				{
					return server;
				}
			}
			return null;
		}

		public static string HighlightSqlCode(string sqlCode)
		{
			return ColorSql.Instance.ColorCodeTsql(sqlCode);
		}

		/// <summary>
		/// Returns null when the file cannot be loaded. A data source that fails to initialize is
		/// skipped silently so the others still load. Afterwards each performance-intensive DDL or
		/// result-set flag stays on only when its optional item is also on.
		/// </summary>
		public static DocProject InitializeProject(string projectFileName)
		{
			DocProject docProject = new DocProject();
			docProject.SetDefaults();
			if (!docProject.LoadFromFile(projectFileName))
			{
				return null;
			}
			foreach (DataSource dataSource in DataSourceManager.Instance.DataSources)
			{
				try
				{
					dataSource.Initialize(docProject);
					dataSource.RefreshSelection();
				}
				catch
				{
				}
			}
			docProject.Options.DbOptions.PerformanceIntensive.Ddl = (docProject.Options.DbOptions.PerformanceIntensive.Ddl && docProject.Options.DbOptions.OptionalItems.Ddl);
			docProject.Options.DbOptions.PerformanceIntensive.ResultSet = (docProject.Options.DbOptions.PerformanceIntensive.ResultSet && docProject.Options.DbOptions.OptionalItems.ResultSet);
			new DocConsole(docProject).ProcessProject(docProject);
			return docProject;
		}

		/// <summary>
		/// Loads the assembly from the executing assembly's folder. The named type is created
		/// through its parameterless constructor only if one of its interfaces has "documenter" in
		/// its name. A missing file, type or constructor is caught and reported as false.
		/// </summary>
		internal static bool InitializeOutputType(string assemblyPath, string documenterObjectName)
		{
			try
			{
				Type type = System.Reflection.Assembly.LoadFile(global::System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\" + assemblyPath).GetType(documenterObjectName);
				foreach (Type interfaceType in type.GetInterfaces())
				{
					if (interfaceType.Name.ToLower(CultureInfo.CurrentCulture).Contains("documenter"))
					{
						EngineInterface.s_currentDocumenter = (Documenter)type.GetConstructor(Type.EmptyTypes).Invoke(null);
						return true;
					}
				}
				return false;
			}
			catch
			{
				return false;
			}
		}
	}
}
