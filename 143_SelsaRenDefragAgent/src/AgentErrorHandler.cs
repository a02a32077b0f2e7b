using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using SelsaRen.Defrag.Shared.Exceptions;

namespace SelsaRen.Defrag.Agent
{
    /// <summary>
    /// Error hanlder contract for WCF
    /// </summary>
    internal class AgentErrorHandler : IErrorHandler, IServiceBehavior
    {
        /// <summary>
        /// Enables creating a custom MessageFault that is returned from the execution of the operation
        /// </summary>
        /// <param name="error">Exception thrown by handler, intercepted while processing a request message</param>
        /// <param name="version">Contains version of SOAP processed by WCF service</param>
        /// <param name="message">The message returned to the client, containing the Applicaiton</param>
        public void ProvideFault(Exception error, MessageVersion version, ref Message message)
        {
            //create fault exception
            var faultException = new FaultException(new FaultReason(error.Message), new FaultCode(error.GetType().AssemblyQualifiedName));

            //create message fault
            var fault=faultException.CreateMessageFault();

            //create message
            message = Message.CreateMessage(version, fault, "http://vendor.example/defrag/Fault");
        }

        /// <summary>
        /// Enables error-related processing and returns a value that indicates whether the dispatcher aborts the session and the instance context in certain cases.
        /// </summary>
        /// <param name="error">Exception thrown by handler, intercepted while processing a request message</param>
        /// <returns>True if the dispatcher should not abort the session (if there is one) and instance context if the instance context is not Single</returns>
        public bool HandleError(Exception error)
        {
            // Allow all DefragAgentExceptions to be returned to the caller
            return error is DefragAgentException;
        }

        /// <summary>
        /// Check to see if a service is configured in such a way that it may be hosted by a particular service description
        /// In the case of WCF Error Handler we don't want the installation and service re-start to abort because of this validation
        /// </summary>
        /// <param name="serviceDescription">Description of the service</param>
        /// <param name="serviceHostBase">Implementation of the service host. This object is not initialized, the values for BaseAddress and State, do not return the correct data</param>
        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            // unused
        }

        /// <summary>
        /// Adds the ability for WCF to pass data to other elements along the run-time channel
        /// </summary>
        /// <param name="serviceDescription">Description of the services that access the new binding parameter object to communicate custom information</param>
        /// <param name="serviceHostBase">Implementation of the service host. This object is not initialized, the values for BaseAddress and State, do not return the correct data</param>
        /// <param name="endpoints">Collection of the service endpoints</param>
        /// <param name="bindingParameters">Custom object containing data to pass between service elements</param>
        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
            // unused
        }

        /// <summary>
        /// Enables error handling for the service host are adding a part to the end of the ErrorHandlers collection within the ChannelDispatchers collection
        /// </summary>
        /// <param name="serviceDescription">Description describing the current service</param>
        /// <param name="serviceHostBase">Implementation of the servicehost. This object is not initialized, the values for BaseAddress and State, do not return the correct data</param>
        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            // Implement ApplyDispatchBehavior to add this IErrorHandler to any ErrorHandler propery collection
            foreach (var channelDispatcher in serviceHostBase.ChannelDispatchers)
            {
                ((ChannelDispatcher)channelDispatcher).ErrorHandlers.Add(this);
            }
        }
    }
}
