// Stand-in for the TFS work item client (Microsoft.TeamFoundation.WorkItemTracking.Client, not served): the
// store lives on the server, which cannot be had here, so only the shapes the driver names are kept.
using System;
using System.Collections.Generic;

namespace Microsoft.TeamFoundation.WorkItemTracking.Client
{
	public class WorkItemStore
	{
		private WorkItemStore()
		{
		}

		public RegisteredLinkTypeCollection RegisteredLinkTypes { get; } = new RegisteredLinkTypeCollection();

		public WorkItem GetWorkItem(int id)
		{
			throw new Microsoft.TeamFoundation.TeamFoundationServiceUnavailableException("No Team Foundation Server can be reached from this stand-in.");
		}
	}

	public class RegisteredLinkType
	{
		public string Name { get; set; }
	}

	public class RegisteredLinkTypeCollection : List<RegisteredLinkType>
	{
		public RegisteredLinkType this[string name]
		{
			get
			{
				var type = Find(t => t.Name == name);
				if (type == null)
					throw new KeyNotFoundException(name);
				return type;
			}
		}
	}

	public abstract class Link
	{
	}

	public class ExternalLink : Link
	{
		public ExternalLink(RegisteredLinkType linkType, string linkedArtifactUri)
		{
			LinkType = linkType;
			LinkedArtifactUri = linkedArtifactUri;
		}

		public RegisteredLinkType LinkType { get; private set; }
		public string LinkedArtifactUri { get; private set; }
	}

	public class WorkItem
	{
		private WorkItem()
		{
		}

		public List<Link> Links { get; } = new List<Link>();
		public string State { get; set; }

		public bool IsValid()
		{
			return false;
		}

		public void Save()
		{
			throw new Microsoft.TeamFoundation.TeamFoundationServiceUnavailableException("No Team Foundation Server can be reached from this stand-in.");
		}
	}
}
