/*
 * Shared state behind EngineInterface: one ServerParser created with the class, and the project
 * set by Initialize, which also flips Initialized to true.
 */
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Documenter.Controls;
using SelsaRen.Common.Documenter.Shared;

namespace SelsaRen.Common.Documenter.Classes
{
	internal static class EngineInterfaceInitalizer
	{
		public static bool Initialized
		{
			get;
			private set;
		}

		public static ServerParser Parser
		{
			get;
		} = new ServerParser();

		public static DocProject Project
		{
			get;
			set;
		}

		public static void Initialize(DocProject project)
		{
			EngineInterfaceInitalizer.Project = project;
			EngineInterfaceInitalizer.Initialized = true;
		}
	}
}
