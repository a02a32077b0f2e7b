/*
 * Describes a team project either by its id and name or by its name, description and capabilities;
 * every value is fixed at construction.
 */
using System.Reflection;

namespace SelsaRen.SourceControl.TFS.TeamProject
{
	[Obfuscation (Exclude = true, ApplyToMembers = true)]
	internal class VsoTeamProject
	{
		/// <summary>
		/// Leaves Description and Capabilities null.
		/// </summary>
		public VsoTeamProject(string teamProjectId, string name)
		{
			TeamProjectId = teamProjectId;
			ProjectName = name;
		}

		/// <summary>
		/// Leaves TeamProjectId null.
		/// </summary>
		public VsoTeamProject(string projectName, string description, Capabilities capabilities)
		{
			ProjectName = projectName;
			Description = description;
			Capabilities = capabilities;
		}

		protected internal string ProjectName { get; }
		protected internal string Description { get; }
		protected internal string TeamProjectId { get; }
		protected internal Capabilities Capabilities { get; }
	}
}
