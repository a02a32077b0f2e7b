using System;
using System.IO;
using System.Net;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Channels;
using SSRSLoader.Enums;
using SSRSLoader.Exceptions;
using SSRSLoader.Extensions;

namespace SSRSLoader
{
    /// <summary>
    /// Where an agent reads its catalog from: a local folder of report definitions (Uri is a folder
    /// path) or a report server's web service (Uri is the http(s) address of its endpoint, or a
    /// Binding and Address, or a named endpoint of the application configuration).
    /// </summary>
    public class AgentConfiguration
    {
        private const string SharePointServicePath = "/_vti_bin/";
        private const string Endpoint2005 = "reportservice2005.asmx";
        private const string Endpoint2006 = "reportservice2006.asmx";

        public string Uri { get; set; }

        public Binding Binding { get; set; }

        public EndpointAddress Address { get; set; }

        public string EndpointConfigurationName { get; set; }

        public AgentWindowsCredential WindowsCredential { get; } = new AgentWindowsCredential();

        public bool IsLocal()
        {
            return !Uri.IsNullOrWhiteSpace() && !IsHttpUri(Uri);
        }

        public bool IsSoap()
        {
            if (IsLocal())
                return false;

            return !Uri.IsNullOrWhiteSpace()
                || Address != null
                || !EndpointConfigurationName.IsNullOrWhiteSpace();
        }

        /// <summary>
        /// A report server in SharePoint integrated mode serves its endpoints below the site's
        /// "_vti_bin" folder.
        /// </summary>
        public bool IsSoapSp()
        {
            return IsSoap() && EndpointPath().IndexOf(SharePointServicePath, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public bool IsSoap2005()
        {
            return IsSoap() && EndpointPath().EndsWith(Endpoint2005, StringComparison.OrdinalIgnoreCase);
        }

        public bool IsSoap2006()
        {
            return IsSoap() && EndpointPath().EndsWith(Endpoint2006, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The 2010 endpoint serves every server from 2008 R2 on, so it is taken unless the address
        /// names an older one.
        /// </summary>
        public bool IsSoap2010()
        {
            return IsSoap() && !IsSoap2005() && !IsSoap2006();
        }

        public void Validate()
        {
            if (IsLocal())
            {
                if (!Directory.Exists(Uri))
                    throw new UnexpectedAgentConfigurationException("The folder '" + Uri + "' does not exist.", this);

                return;
            }

            if (!IsSoap())
                throw new UnexpectedAgentConfigurationException("Neither a folder nor a report server endpoint is given.", this);
        }

        public Binding GetUriBinding()
        {
            var binding = new BasicHttpBinding
            {
                MaxReceivedMessageSize = int.MaxValue,
                Security =
                {
                    Mode = IsHttpsUri(Uri) ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.TransportCredentialOnly
                }
            };
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            binding.Security.Transport.ClientCredentialType = GetClientCredentialType();

            return binding;
        }

        public EndpointAddress GetUriAddress()
        {
            return new EndpointAddress(Uri);
        }

        public string GetFullUserName()
        {
            if (WindowsCredential.UserDomain.IsNullOrWhiteSpace())
                return WindowsCredential.UserName;

            return WindowsCredential.UserDomain + @"\" + WindowsCredential.UserName;
        }

        /// <summary>
        /// Without a user name the credentials of the user running the program are sent.
        /// </summary>
        public NetworkCredential GetNetworkCredential()
        {
            if (WindowsCredential.UserName.IsNullOrWhiteSpace())
                return CredentialCache.DefaultNetworkCredentials;

            return new NetworkCredential(WindowsCredential.UserName, WindowsCredential.UserPassword, WindowsCredential.UserDomain);
        }

        private HttpClientCredentialType GetClientCredentialType()
        {
            switch (WindowsCredential.AuthMethod)
            {
                case AuthMethod.WindowsNTLM:
                    return HttpClientCredentialType.Ntlm;

                case AuthMethod.WindowsBasic:
                    return HttpClientCredentialType.Basic;

                default:
                    return HttpClientCredentialType.Windows;
            }
        }

        private string EndpointPath()
        {
            if (!Uri.IsNullOrWhiteSpace())
                return Uri.TrimEnd('/');

            if (Address != null)
                return Address.Uri.AbsoluteUri.TrimEnd('/');

            return string.Empty;
        }

        private static bool IsHttpUri(string uri)
        {
            System.Uri parsed;

            return System.Uri.TryCreate(uri, UriKind.Absolute, out parsed)
                && (parsed.Scheme == System.Uri.UriSchemeHttp || parsed.Scheme == System.Uri.UriSchemeHttps);
        }

        private static bool IsHttpsUri(string uri)
        {
            System.Uri parsed;

            return System.Uri.TryCreate(uri, UriKind.Absolute, out parsed) && parsed.Scheme == System.Uri.UriSchemeHttps;
        }
    }

    /// <summary>
    /// The account an agent signs in to a report server with.
    /// </summary>
    public class AgentWindowsCredential
    {
        public AuthMethod AuthMethod { get; set; }

        public string UserDomain { get; set; }

        public string UserName { get; set; }

        public string UserPassword { get; set; }

        public TokenImpersonationLevel AllowedImpersonationLevel { get; set; } = TokenImpersonationLevel.Impersonation;
    }
}
