using SelsaRen.Common.Scripting;

namespace SelsaRen.Enforce.SqlServer.Broker
{
	/// <summary>
	/// Represents collection of service contracts
	/// </summary>
	public sealed class ServiceContractCollection : SqlObjectsBase<ServiceContract>
	{
		/// <summary>
		/// Wraps every contract that the scripter of the database reports, in scripter order.
		/// </summary>
		internal ServiceContractCollection(ServiceBroker b)
		{
			Parent = b;
			foreach (Sql2005Contract contract in b.Parent.Scripter.Contracts)
				Add(new ServiceContract(contract, b));
		}

		/// <summary>
		/// Gets the parent broker that collection belongs to
		/// </summary>
		public ServiceBroker Parent { get; }


	}
}
