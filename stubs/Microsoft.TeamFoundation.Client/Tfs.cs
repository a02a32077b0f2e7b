// Stand-in for the TFS client object model (Microsoft.TeamFoundation.Client, not served). No Team Foundation
// server can be had here: every call that would reach one refuses with TeamFoundationServiceUnavailableException.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;

namespace Microsoft.TeamFoundation
{
	public class TeamFoundationServerException : Exception
	{
		public TeamFoundationServerException(string message) : base(message)
		{
		}
	}

	public class TeamFoundationServiceUnavailableException : TeamFoundationServerException
	{
		public TeamFoundationServiceUnavailableException(string message) : base(message)
		{
		}

		public static TeamFoundationServiceUnavailableException For(Uri uri)
		{
			return new TeamFoundationServiceUnavailableException(string.Format("TF31002: Unable to connect to this Team Foundation Server: {0}. No Team Foundation Server can be reached from this stand-in.", uri));
		}
	}

	public class TeamFoundationServerUnauthorizedException : TeamFoundationServerException
	{
		public TeamFoundationServerUnauthorizedException(string message) : base(message)
		{
		}
	}
}

namespace Microsoft.TeamFoundation.Client
{
	public class BasicAuthCredential
	{
		public BasicAuthCredential(ICredentials credentials)
		{
			Credentials = credentials;
		}

		public ICredentials Credentials { get; private set; }
	}

	public class TfsClientCredentials
	{
		public TfsClientCredentials(BasicAuthCredential credential)
		{
			Windows = credential;
		}

		public object Windows { get; private set; }
		public object Federated { get; set; }
		public bool AllowInteractive { get; set; }
	}

	public class ServerDataProvider
	{
		public string ServerVersion { get; set; }
	}

	public abstract class TfsConnection : IDisposable
	{
		protected TfsConnection(Uri uri)
		{
			Uri = uri;
		}

		public Uri Uri { get; private set; }
		public string Name => Uri.ToString();
		public ICredentials Credentials { get; set; }
		public TfsClientCredentials ClientCredentials { get; set; }
		public bool HasAuthenticated { get; private set; }
		public ServerDataProvider ServerDataProvider { get; } = new ServerDataProvider();

		protected Exception Refuse()
		{
			return Microsoft.TeamFoundation.TeamFoundationServiceUnavailableException.For(Uri);
		}

		public void Authenticate()
		{
			throw Refuse();
		}

		public void EnsureAuthenticated()
		{
			throw Refuse();
		}

		public Microsoft.TeamFoundation.Framework.Client.CatalogNode CatalogNode
		{
			get { throw Refuse(); }
		}

		public object GetService(Type serviceType)
		{
			throw Refuse();
		}

		public T GetService<T>()
		{
			throw Refuse();
		}

		public void Dispose()
		{
		}
	}

	public class TfsTeamProjectCollection : TfsConnection
	{
		public TfsTeamProjectCollection(Uri uri) : base(uri)
		{
		}

		public TfsTeamProjectCollection(Uri uri, ICredentials credentials) : base(uri)
		{
			Credentials = credentials;
		}

		public TfsTeamProjectCollection(Uri uri, TfsClientCredentials credentials) : base(uri)
		{
			ClientCredentials = credentials;
		}

		public TfsConfigurationServer ConfigurationServer
		{
			get { throw Refuse(); }
		}
	}

	public class TfsConfigurationServer : TfsConnection
	{
		public TfsConfigurationServer(Uri uri) : base(uri)
		{
		}

		public TfsTeamProjectCollection GetTeamProjectCollection(Guid collectionId)
		{
			throw Refuse();
		}
	}

	public static class TfsTeamProjectCollectionFactory
	{
		public static TfsTeamProjectCollection GetTeamProjectCollection(Uri uri)
		{
			return new TfsTeamProjectCollection(uri);
		}
	}

	public static class TfsConfigurationServerFactory
	{
		public static TfsConfigurationServer GetConfigurationServer(Uri uri)
		{
			return new TfsConfigurationServer(uri);
		}
	}
}

namespace Microsoft.TeamFoundation.Framework.Common
{
	public static class CatalogResourceTypes
	{
		public static readonly Guid ProjectCollection = new Guid("26338d9e-d437-44aa-91f2-55880a328b54");
	}

	[Flags]
	public enum CatalogQueryOptions
	{
		None = 0,
		ExpandDependencies = 1,
		IncludeParents = 2
	}
}

namespace Microsoft.TeamFoundation.Framework.Client
{
	public class CatalogResource
	{
		public string DisplayName { get; set; }
		public IDictionary<string, string> Properties { get; } = new Dictionary<string, string>();
	}

	public class CatalogNode
	{
		public CatalogResource Resource { get; } = new CatalogResource();

		public ReadOnlyCollection<CatalogNode> QueryChildren(IEnumerable<Guid> resourceTypes, bool recurse, Microsoft.TeamFoundation.Framework.Common.CatalogQueryOptions queryOptions)
		{
			throw new Microsoft.TeamFoundation.TeamFoundationServiceUnavailableException("No Team Foundation Server can be reached from this stand-in.");
		}
	}
}

namespace Microsoft.TeamFoundation.Build.Client
{
	public enum BuildServerVersion
	{
		V1 = 1,
		V2,
		V3,
		V4,
		V5
	}

	public interface IBuildServer
	{
		BuildServerVersion BuildServerVersion { get; }
	}
}

namespace Microsoft.TeamFoundation.Common
{
	public static class NamespacePlaceholder
	{
	}
}
