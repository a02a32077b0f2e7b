/*
 * Builds a data origin from an agent configuration: a local origin when the configuration reports
 * itself local, otherwise a SOAP origin wrapping a generated report service client of the 2005,
 * 2006 or 2010 type. Construct makes the choice through the configuration's Is checks in a fixed
 * order and passes each SOAP case to one of three private builders. Each builder picks a client
 * constructor from whichever endpoint settings are present, copies the configured credentials onto
 * the client and wraps it. A configuration that matches no case is logged and then thrown as an
 * exception.
 */
using SSRSLoader.DataOrigins.Base;
using SSRSLoader.DataOrigins.Soap;
using SSRSLoader.Exceptions;
using SSRSLoader.Extensions;

using Logger = SelsaRen.Common.Logging.Logger;

namespace SSRSLoader.Factories
{
    internal static class DataOriginFactory
    {
        public static DataOriginBase Construct(AgentConfiguration config)
        {
            // The local check runs first, so a configuration for which both IsLocal and IsSoap are
            // true becomes a local origin.
            if (config.IsLocal())
            {
                // Only the Uri is passed on; binding, address and credential settings are not used
                // on this path.
                return new DataOrigins.LocalDataOrigin(config.Uri);
            }
            else if (config.IsSoap())
            {
                // When IsSoapSp is true, only 2010 and 2006 are tried, so a configuration whose
                // only version match is IsSoap2005 returns nothing here and reaches the exception
                // below.
                if (config.IsSoapSp())
                {
                    if (config.IsSoap2010())
                    {
                        return ConstructSoap2010(config);
                    }
                    else if (config.IsSoap2006())
                    {
                        return ConstructSoap2006(config);
                    }
                }
                else
                {
                    // Versions are tested newest first, so if IsSoap2010 and IsSoap2006 were both
                    // true the 2010 client would be built.
                    if (config.IsSoap2010())
                    {
                        return ConstructSoap2010(config);
                    }
                    else if (config.IsSoap2006())
                    {
                        return ConstructSoap2006(config);
                    }
                    else if (config.IsSoap2005())
                    {
                        return ConstructSoap2005(config);
                    }
                }
            }

            // Reached by any configuration matching none of the branches above, including a SOAP
            // configuration with no version match.
            UnexpectedAgentConfigurationException exception = new UnexpectedAgentConfigurationException(config);

            // The exception is logged before it is thrown, so the failure is recorded whether or
            // not a caller catches it.
            Logger.Exception(exception);

            throw exception;
        }

        /// <summary>
        /// Endpoint sources are tried in a fixed priority: Uri, then Binding with Address, then
        /// endpoint configuration name with Address, then the name alone, then the parameterless
        /// constructor. For example, a configuration with both a Uri and an explicit Binding uses
        /// the Uri.
        /// </summary>
        private static DataOriginBase ConstructSoap2005(AgentConfiguration config)
        {
            SoapSvc2005.ReportingService2005SoapClient client;

            if (!config.Uri.IsNullOrWhiteSpace())
            {
                // Binding and address both come from the Uri through GetUriBinding and
                // GetUriAddress, so any explicit Binding or Address is ignored while the Uri is
                // not blank.
                client = new SoapSvc2005.ReportingService2005SoapClient(config.GetUriBinding(), config.GetUriAddress());
            }
            else if (config.Binding != null && config.Address != null)
            {
                // An explicit Binding is used only together with an Address; a Binding without an
                // Address falls through to the endpoint name branches.
                client = new SoapSvc2005.ReportingService2005SoapClient(config.Binding, config.Address);
            }
            else if (!config.EndpointConfigurationName.IsNullOrWhiteSpace() && config.Address != null)
            {
                client = new SoapSvc2005.ReportingService2005SoapClient(
                    config.EndpointConfigurationName,
                    config.Address);
            }
            else if (!config.EndpointConfigurationName.IsNullOrWhiteSpace())
            {
                // With a name but no Address, the endpoint address comes from the named endpoint
                // configuration.
                client = new SoapSvc2005.ReportingService2005SoapClient(config.EndpointConfigurationName);
            }
            else
            {
                // With no Uri, binding or endpoint name, the client falls back to its
                // parameterless constructor.
                client = new SoapSvc2005.ReportingService2005SoapClient();
            }

            // Both user name credentials and Windows credentials are filled from the same
            // configuration, whichever constructor was used.
            client.ClientCredentials.UserName.UserName = config.GetFullUserName();
            client.ClientCredentials.UserName.Password = config.WindowsCredential.UserPassword;

            // The impersonation level and network credential come from WindowsCredential and
            // GetNetworkCredential.
            client.ClientCredentials.Windows.AllowedImpersonationLevel = config.WindowsCredential.AllowedImpersonationLevel;
            client.ClientCredentials.Windows.ClientCredential = config.GetNetworkCredential();

            return new Soap2005DataOrigin(client);
        }

        /// <summary>
        /// Follows the same endpoint priority and credential setup as ConstructSoap2005, using the
        /// 2006 client type.
        /// </summary>
        private static DataOriginBase ConstructSoap2006(AgentConfiguration config)
        {
            SoapSvc2006.ReportingService2006SoapClient client;

            if (!config.Uri.IsNullOrWhiteSpace())
            {
                client = new SoapSvc2006.ReportingService2006SoapClient(config.GetUriBinding(), config.GetUriAddress());
            }
            else if (config.Binding != null && config.Address != null)
            {
                client = new SoapSvc2006.ReportingService2006SoapClient(config.Binding, config.Address);
            }
            else if (!config.EndpointConfigurationName.IsNullOrWhiteSpace() && config.Address != null)
            {
                client = new SoapSvc2006.ReportingService2006SoapClient(
                    config.EndpointConfigurationName,
                    config.Address);
            }
            else if (!config.EndpointConfigurationName.IsNullOrWhiteSpace())
            {
                client = new SoapSvc2006.ReportingService2006SoapClient(config.EndpointConfigurationName);
            }
            else
            {
                client = new SoapSvc2006.ReportingService2006SoapClient();
            }

            client.ClientCredentials.UserName.UserName = config.GetFullUserName();
            client.ClientCredentials.UserName.Password = config.WindowsCredential.UserPassword;

            client.ClientCredentials.Windows.AllowedImpersonationLevel = config.WindowsCredential.AllowedImpersonationLevel;
            client.ClientCredentials.Windows.ClientCredential = config.GetNetworkCredential();

            return new Soap2006DataOrigin(client);
        }

        /// <summary>
        /// Follows the same endpoint priority and credential setup as ConstructSoap2005, using the
        /// 2010 client type; both SOAP branches of Construct reach it.
        /// </summary>
        private static DataOriginBase ConstructSoap2010(AgentConfiguration config)
        {
            SoapSvc2010.ReportingService2010SoapClient client;

            if (!config.Uri.IsNullOrWhiteSpace())
            {
                client = new SoapSvc2010.ReportingService2010SoapClient(config.GetUriBinding(), config.GetUriAddress());
            }
            else if (config.Binding != null && config.Address != null)
            {
                client = new SoapSvc2010.ReportingService2010SoapClient(config.Binding, config.Address);
            }
            else if (!config.EndpointConfigurationName.IsNullOrWhiteSpace() && config.Address != null)
            {
                client = new SoapSvc2010.ReportingService2010SoapClient(
                    config.EndpointConfigurationName,
                    config.Address);
            }
            else if (!config.EndpointConfigurationName.IsNullOrWhiteSpace())
            {
                client = new SoapSvc2010.ReportingService2010SoapClient(config.EndpointConfigurationName);
            }
            else
            {
                client = new SoapSvc2010.ReportingService2010SoapClient();
            }

            client.ClientCredentials.UserName.UserName = config.GetFullUserName();
            client.ClientCredentials.UserName.Password = config.WindowsCredential.UserPassword;

            client.ClientCredentials.Windows.AllowedImpersonationLevel = config.WindowsCredential.AllowedImpersonationLevel;
            client.ClientCredentials.Windows.ClientCredential = config.GetNetworkCredential();

            return new Soap2010DataOrigin(client);
        }
    }
}
