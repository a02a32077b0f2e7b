/*
 * Logs exceptions that a WCF service does not catch itself and raises them through
 * ExceptionOccured. As a service behavior, it attaches itself to each channel dispatcher when WCF
 * calls ApplyDispatchBehavior while the host opens.
 */
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using SelsaRen.Common.Logging;

namespace SelsaRen.Comply.Shared.Communication
{
	internal class Helper
	{
	}

	/// <summary>
	/// Error handler class. Must be inserted into the service channel's error handlers to catch
	/// the not caught exceptions.
	/// </summary>
	public class ErrorHandler : IErrorHandler, IServiceBehavior
	{
		public event EventHandler<EventArgs<Exception>> ExceptionOccured;

		public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
		{
			
		}

		public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
		{
			foreach (ChannelDispatcherBase cdBase in serviceHostBase.ChannelDispatchers)
			{
				// Only ChannelDispatcher instances expose ErrorHandlers, so other dispatcher kinds
				// are skipped.
				ChannelDispatcher cd = cdBase as ChannelDispatcher;
				if (cd != null)
				{
					cd.ErrorHandlers.Add(this);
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
			// Returning true marks the error as handled, so WCF does not abort the session and
			// instance context.
			return true;
		}

		/// <summary>
		/// Leaving fault unset keeps WCF's default fault for the client.
		/// </summary>
		public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
		{
		}

		public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
		{
		}
	}
}
