using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace SelsaRen.Manage.Communications.ErrorHandling
{
    /// <summary>
    /// Service behavior that hands every exception of the host's operations to OnExceptionOccured
    /// (the agent and the console add it to their service hosts).
    /// </summary>
    public class ErrorHandler : IErrorHandler, IServiceBehavior
    {
        public event Action<Exception> OnExceptionOccured;

        public bool HandleError(Exception error)
        {
            var handler = OnExceptionOccured;
            if (handler != null)
            {
                handler(error);
            }
            return false;
        }

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
        }

        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcherBase dispatcherBase in serviceHostBase.ChannelDispatchers)
            {
                var dispatcher = dispatcherBase as ChannelDispatcher;
                if (dispatcher != null)
                {
                    dispatcher.ErrorHandlers.Add(this);
                }
            }
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }
    }
}
