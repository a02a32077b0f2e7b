/*
 * Wraps a source control type kept as an untyped object, set only through the constructor.
 */
using System.Reflection;

namespace SelsaRen.SourceControl.TFS.TeamProject
{
	[Obfuscation (Exclude = true, ApplyToMembers = true)]
	internal class VersionControl
	{
		public VersionControl(object type)
		{
			SourceControlType = type;
		}

		public object SourceControlType { get; private set; }
	}
}
