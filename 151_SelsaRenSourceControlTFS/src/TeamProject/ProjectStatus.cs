/*
 * A plain holder of six settable string values describing a project status; each property stays
 * null until assigned.
 */
using System.Reflection;

namespace SelsaRen.SourceControl.TFS.TeamProject
{
	[Obfuscation (Exclude = true, ApplyToMembers = true)]
	internal class ProjectStatus
	{
		public string id { get; set; }
		public string status { get; set; }
		public string url { get; set; }
		public string name { get; set; }
		public string state { get; set; }
		public string message { get; set; }
	}
}
