/*
 * Registers itself as a WCF service behavior on each channel dispatcher, so unhandled service
 * exceptions reach clients as FaultException messages that carry the original message text. On the
 * client side, ControllerBase.Execute catches such faults and retries.
 */
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using SelsaRen.Common.Logging;

namespace SelsaRen.Ssc.Communication
{
    public class ErrorHandler : IErrorHandler, IServiceBehavior
    {
        public bool HandleError(Exception exception)
        {
            // Returning true tells WCF the error is handled, so WCF does not abort the session or
            // instance context.
            return true;
        }

        public void ProvideFault(Exception exception, MessageVersion version, ref Message fault)
        {
            var fe = exception as FaultException;
            if (fe != null)
            {
                // A FaultException keeps the fault message WCF has already built.
                return;
            }

            var newFE = new FaultException(exception.Message);
            var messageFault = newFE.CreateMessageFault();
            fault = Message.CreateMessage(version, messageFault, newFE.Action);
        }

        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase,
            Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcherBase cdb in serviceHostBase.ChannelDispatchers)
            {
                ChannelDispatcher cd = cdb as ChannelDispatcher;
                if (cd != null)
                {
                    cd.ErrorHandlers.Add(this);
                }
            }
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }
    }
}
