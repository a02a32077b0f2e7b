/*
 * Logs every exception that reaches the WCF dispatcher and republishes it through the
 * ExceptionOccured event. As a service behavior, it installs itself as an error handler on each
 * channel dispatcher of the host when dispatch behaviors are applied, so adding one instance to
 * the host's behaviors wires up both roles.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Comply.Shared.Helpers;
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace SelsaRen.Comply.Shared.Communication
{
    public class ErrorHandler : IErrorHandler, IServiceBehavior
    {
        public event EventHandler<EventArgs<Exception>> ExceptionOccured;

        #region IErrorHandler Members

        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (var channelDispatcher in serviceHostBase.ChannelDispatchers)
            {
                var dispatcher = channelDispatcher as ChannelDispatcher;

                if (dispatcher != null)
                {
                    // The same instance is registered on all dispatchers, so ExceptionOccured
                    // subscribers receive errors from every endpoint of the host.
                    dispatcher.ErrorHandlers.Add(this);
                }
            }
        }

        public bool HandleError(Exception error)
        {
            Logger.Exception(error);

            if (ExceptionOccured != null)
            {
                ExceptionOccured(this, new EventArgs<Exception>(error));
            }

            // Returning true tells WCF the error has been handled, so the session and instance
            // context are not aborted.
            return true;
        }

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }

        #endregion
    }
}
