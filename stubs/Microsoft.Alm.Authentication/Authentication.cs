// Stand-in for Microsoft.Alm.Authentication (the hosted Git service sign-in library): no sign-in service is rebuilt, so no authority is found and no credential is handed out.
using System;
using System.Threading.Tasks;

namespace Microsoft.Alm.Authentication
{
	public class TargetUri
	{
		public TargetUri(string uri)
		{
			ActualUri = new Uri(uri);
		}

		public Uri ActualUri { get; private set; }
	}

	public class Credential
	{
		public Credential(string username, string password)
		{
			Username = username;
			Password = password;
		}

		public string Username { get; private set; }

		public string Password { get; private set; }
	}

	[Flags]
	public enum VstsTokenScope
	{
		None = 0,
		CodeWrite = 1,
		PackagingRead = 2
	}

	public static class Secret
	{
		public static string UriToName(TargetUri targetUri, string @namespace)
		{
			return @namespace + ":" + targetUri.ActualUri.GetLeftPart(UriPartial.Authority);
		}
	}

	public class SecretStore
	{
		public SecretStore(string @namespace, object credentialCache, object tokenCache, Func<TargetUri, string, string> getTargetName)
		{
			Namespace = @namespace;
		}

		public string Namespace { get; private set; }
	}

	public abstract class BaseAuthentication
	{
		public virtual Credential GetCredentials(TargetUri targetUri)
		{
			return null;
		}
	}

	public abstract class BaseVstsAuthentication : BaseAuthentication
	{
		/// <summary>
		/// Finds the authority of the target; there is none here.
		/// </summary>
		public static BaseAuthentication GetAuthentication(TargetUri targetUri, VstsTokenScope scope, SecretStore secretStore)
		{
			return null;
		}

		public Task<bool> ValidateCredentials(TargetUri targetUri, Credential credentials)
		{
			return Task.FromResult(false);
		}

		public Task<Credential> InteractiveLogon(TargetUri targetUri, bool requestCompactToken)
		{
			return Task.FromResult<Credential>(null);
		}
	}

	public class VstsMsaAuthentication : BaseVstsAuthentication
	{
		public VstsMsaAuthentication(VstsTokenScope scope, SecretStore secretStore)
		{
		}
	}

	public class VstsAadAuthentication : BaseVstsAuthentication
	{
		public VstsAadAuthentication(Guid tenantId, VstsTokenScope scope, SecretStore secretStore)
		{
		}
	}
}
