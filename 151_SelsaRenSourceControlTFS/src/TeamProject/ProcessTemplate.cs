/*
 * Holds a process template's type identifier, which is set only by the constructor.
 */
using System.Reflection;

namespace SelsaRen.SourceControl.TFS.TeamProject
{
	[Obfuscation (Exclude = true, ApplyToMembers = true)]
	internal class ProcessTemplate
	{
		public ProcessTemplate(string templateTypeId)
		{
			TemplateTypeId = templateTypeId;
		}

		public string TemplateTypeId { get; private set; }
	}
}
