using System;
using System.Collections.Generic;
using SelsaRen.Comply.Shared.Types.Entities;



namespace SelsaRen.Comply.Shared.Messages
{
    /// <summary>
    /// Message for requesting alerts.
    /// </summary>
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommRequestAlerts : CommMessageBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:CommRequestAlerts"/> class.
        /// </summary>
        public CommRequestAlerts() : base() { }


		/// <summary>
		/// Gets or sets the alerts.
		/// </summary>
		/// <value>
		/// The alerts.
		/// </value>
        public IEnumerable<AlertReportEntity> Alerts { get; set; }
    }
}
