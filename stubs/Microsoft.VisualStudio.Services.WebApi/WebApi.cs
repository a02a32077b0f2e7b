// Stand-in for the Azure DevOps / VSS web API clients (Microsoft.VisualStudio.Services.*, Microsoft.TeamFoundation.Core.WebApi,
// not served). No server can be had here: every request refuses with VssServiceException.
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace Microsoft.VisualStudio.Services.Common
{
	public class VssServiceException : Exception
	{
		public VssServiceException(string message) : base(message)
		{
		}
	}

	public class VssUnauthorizedException : VssServiceException
	{
		public VssUnauthorizedException(string message) : base(message)
		{
		}
	}

	public enum CredentialPromptType
	{
		PromptIfNeeded,
		DoNotPrompt
	}

	public abstract class IssuedTokenCredential
	{
	}

	public class WindowsCredential : IssuedTokenCredential
	{
		public WindowsCredential(ICredentials credentials)
		{
			Credentials = credentials;
		}

		public ICredentials Credentials { get; private set; }
	}

	public class VssCredentials
	{
		public VssCredentials()
		{
		}

		public VssCredentials(WindowsCredential windowsCredential)
		{
			Windows = windowsCredential;
		}

		public WindowsCredential Windows { get; private set; }
		public CredentialPromptType PromptType { get; set; }
	}
}

namespace Microsoft.VisualStudio.Services.Client
{
	public class VssClientCredentials : Microsoft.VisualStudio.Services.Common.VssCredentials
	{
	}

	public class CookieToken
	{
		public CookieCollection CookieCollection { get; set; }
	}

	public class VssFederatedToken
	{
		public VssFederatedToken(CookieCollection cookies)
		{
			Cookies = cookies;
		}

		public CookieCollection Cookies { get; private set; }
	}

	public class VssFederatedCredential : VssClientCredentials
	{
		public VssFederatedCredential(VssFederatedToken initialToken)
		{
			InitialToken = initialToken;
		}

		public VssFederatedToken InitialToken { get; private set; }
	}
}

namespace Microsoft.VisualStudio.Services.WebApi
{
	public abstract class VssHttpClientBase
	{
		protected VssHttpClientBase(Uri baseUrl)
		{
			BaseAddress = baseUrl;
		}

		public Uri BaseAddress { get; private set; }

		protected Task<T> Refuse<T>()
		{
			var source = new TaskCompletionSource<T>();
			source.SetException(new Microsoft.VisualStudio.Services.Common.VssServiceException(string.Format("No server can be reached at '{0}' from this stand-in.", BaseAddress)));
			return source.Task;
		}
	}

	public class VssConnection
	{
		public VssConnection(Uri baseUrl, Microsoft.VisualStudio.Services.Common.VssCredentials credentials)
		{
			Uri = baseUrl;
			Credentials = credentials;
		}

		public Uri Uri { get; private set; }
		public Microsoft.VisualStudio.Services.Common.VssCredentials Credentials { get; private set; }

		public T GetClient<T>() where T : VssHttpClientBase
		{
			return (T)Activator.CreateInstance(typeof(T), Uri);
		}
	}
}

namespace Microsoft.VisualStudio.Services.Operations
{
	public enum OperationStatus
	{
		NotSet,
		Queued,
		InProgress,
		Cancelled,
		Succeeded,
		Failed
	}

	public class OperationReference
	{
		public Guid Id { get; set; }
		public OperationStatus Status { get; set; }
	}

	public class Operation : OperationReference
	{
	}

	public class OperationsHttpClient : Microsoft.VisualStudio.Services.WebApi.VssHttpClientBase
	{
		public OperationsHttpClient(Uri baseUrl) : base(baseUrl)
		{
		}

		public Task<Operation> GetOperation(Guid id)
		{
			return Refuse<Operation>();
		}
	}
}

namespace Microsoft.TeamFoundation.Core.WebApi
{
	public enum ProjectState
	{
		Deleting,
		New,
		WellFormed,
		CreatePending,
		All,
		Unchanged,
		Deleted
	}

	public class ProjectDoesNotExistWithNameException : Microsoft.VisualStudio.Services.Common.VssServiceException
	{
		public ProjectDoesNotExistWithNameException(string message) : base(message)
		{
		}
	}

	public class TeamProject
	{
		public Guid Id { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public ProjectState State { get; set; }
		public Dictionary<string, Dictionary<string, string>> Capabilities { get; set; }
	}

	public class ProjectHttpClient : Microsoft.VisualStudio.Services.WebApi.VssHttpClientBase
	{
		public ProjectHttpClient(Uri baseUrl) : base(baseUrl)
		{
		}

		public Task<Microsoft.VisualStudio.Services.Operations.OperationReference> QueueCreateProject(TeamProject projectToCreate)
		{
			return Refuse<Microsoft.VisualStudio.Services.Operations.OperationReference>();
		}

		public Task<Microsoft.VisualStudio.Services.Operations.OperationReference> QueueDeleteProject(Guid projectId)
		{
			return Refuse<Microsoft.VisualStudio.Services.Operations.OperationReference>();
		}

		public Task<TeamProject> GetProject(string id, bool? includeCapabilities)
		{
			return Refuse<TeamProject>();
		}
	}
}

namespace Microsoft.TeamFoundation.SourceControl.WebApi
{
	public static class NamespacePlaceholder
	{
	}
}
