using System;

namespace SelsaRen.Common.Extensibility
{
	/// <summary>
	/// Localized ServiceProvider interface
	/// </summary>
	public interface ILocalServiceProvider
	{
		/// <summary>
		/// Finds service for provided type
		/// </summary>
		/// <param name="serviceType">Type of service to find</param>
		object GetServiceLocal(Type serviceType);

		/// <summary>
		/// Returns reference to service provider
		/// </summary>
		IServiceProvider GetSystemServiceProvider();
	}
}
