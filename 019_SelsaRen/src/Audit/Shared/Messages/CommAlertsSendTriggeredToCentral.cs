using System;

namespace SelsaRen.Audit.Shared.Messages
{
	/// <summary>
	/// Message which is sent from instance to central server.Contain instance triggered alerts which Central alert monitor will receive and process.
	/// </summary>
	[Serializable]
	public class CommAlertsSendTriggeredToCentral : CommMessageBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CommAlertsSendTriggeredToCentral"/> class.
		/// </summary>
        public CommAlertsSendTriggeredToCentral()
		{
            
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CommAlertsSendTriggeredToCentral"/> class.
		/// </summary>
		/// <param name="serializedTriggeredAlerts">Serialized instance triggered alerts.</param>
		public CommAlertsSendTriggeredToCentral(string serializedTriggeredAlerts)
		{
			// Alerts travel as one pre-serialized string. The sender and receiver must agree on
			// its format.
			SerializedTriggeredAlerts = serializedTriggeredAlerts;
		}

		/// <summary>
		/// Gets or sets serialized instance triggered alerts.
		/// </summary>
		public string SerializedTriggeredAlerts { get; set; }
	}
}
