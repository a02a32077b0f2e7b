/*
 * Empty data contract that keeps unknown serialized fields in ExtensionData.
 */
using System.Runtime.Serialization;

namespace SelsaRen.Comply.Shared.Alerts
{
	[DataContract]
	public class AlertingOptions : IExtensibleDataObject
	{
		public ExtensionDataObject ExtensionData { get; set; }
	}
}
