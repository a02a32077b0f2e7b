/*
 * Pairs a team project's version control setting with its process template; both are set only by
 * the constructor.
 */
using System.Reflection;

namespace SelsaRen.SourceControl.TFS.TeamProject
{
	[Obfuscation (Exclude = true, ApplyToMembers = true)]
	internal class Capabilities
	{
		public Capabilities(VersionControl versionControl, ProcessTemplate template)
		{
			VersionControl = versionControl;
			ProcessTemplate = template;
		}

		public ProcessTemplate ProcessTemplate { get; private set; }

		public VersionControl VersionControl { get; private set; }
	}
}
