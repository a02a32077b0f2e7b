/*
 * Base class for the UI's WCF clients. Each client is built from the shared WcfConstants binding
 * and an address string. Every channel it creates is aborted as soon as it faults.
 */
using System;
using System.ServiceModel;
using SelsaRen.Defrag.Shared.Services;

namespace SelsaRen.Defrag.UI.Clients
{
	abstract class AgentClientBase<T> : ClientBase<T> where T : class
	{
		protected AgentClientBase(string endpointAddress)
			: base(WcfConstants.Binding(), new EndpointAddress(endpointAddress))
		{
		}

		protected override T CreateChannel()
		{
			var channel = base.CreateChannel();

			((ICommunicationObject)channel).Faulted += (sender, args) => { ((ICommunicationObject)channel).Abort(); };

			return channel;
		}

		protected static Exception CreateDefragAgentException(FaultException faultException)
		{
			// The fault code name is read as a type name. If that type resolves, it is built with
			// (reason text, fault) arguments; otherwise the original fault is returned unchanged.
			var excType = Type.GetType(faultException.Code.Name);

			if (excType != null)
			{
				return (Exception)Activator.CreateInstance(excType, faultException.Reason.ToString(), faultException);
			}
			return faultException;
		}
	}
}
