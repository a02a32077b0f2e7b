/*
 * WCF service behavior that adds itself as error handler to every channel dispatcher of the host.
 * HandleError logs an exception in full unless it, or any exception in its InnerException chain,
 * is a SerializationException; that case is logged only at debug level. It always returns true,
 * marking the error as handled. ProvideFault leaves the fault unchanged, and the binding and
 * validation hooks do nothing.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using SelsaRen.Common.Logging;

namespace SelsaRen.Audit.Shared.Communication
{
	public class ErrorHandler : IErrorHandler, IServiceBehavior
	{
		public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, System.Collections.ObjectModel.Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters) { }

		public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
		{
			foreach (ChannelDispatcherBase cd in serviceHostBase.ChannelDispatchers)
			{
				// Only ChannelDispatcher exposes ErrorHandlers; other dispatcher types are
				// skipped.
				ChannelDispatcher cDispatcher = cd as ChannelDispatcher;
				if (cDispatcher != null)
				{
					cDispatcher.ErrorHandlers.Add(this);
				}
			}
		}

		private bool IsSerializationException(Exception ex)
		{
			if (ex is System.Runtime.Serialization.SerializationException)
			{
				Logger.Debug(ex.ToString());
				return true;
			}
			else if (ex.InnerException != null)
			{
				return IsSerializationException(ex.InnerException);
			}
			return false;
		}

		public bool HandleError(Exception exception)
		{
			if (!IsSerializationException(exception))
				Logger.Exception(exception);
			return true;
		}

		public void ProvideFault(Exception error, MessageVersion version, ref Message fault) { }

		public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase) { }
	}
}
