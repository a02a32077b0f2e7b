/*
 * Turns a SharePoint SPAlert into a metadata object. The constructor copies the fields that carry
 * the Ignore attribute straight from the alert, each inside its own try block, so one failing read
 * leaves the others intact. It also copies the alert's property bag into a string dictionary. The
 * other public properties are not touched by the constructor and keep their defaults until
 * internal code assigns them.
 */
using SelsaRen.Common.SharePointLoader.Code.Core;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Security;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Web.Lists;
using Microsoft.SharePoint;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Alerts
{
    public class Alert : BaseMetadata
    {
        internal Alert(object spObject) : base(spObject)
        {
            // Created before the type check, so Properties is an empty dictionary rather than null
            // even when spObject is not an SPAlert.
            Properties = new Dictionary<string, string>();
            var alert = spObject as SPAlert;
            if (alert != null)
            {
                try { this.AlertTime = alert.AlertTime; }
                catch { }

                // Converts by name, ignoring case, from the SharePoint enum to the local
                // AlertType. A name with no local match makes Enum.Parse throw, and AlertType
                // keeps its default.
                try { this.AlertType = (AlertType)Enum.Parse(typeof(AlertType), alert.AlertType.ToString(), true); }
                catch { }

                // On failure, ID, ListID and ListUrl fall back to explicit empty values; the other
                // reads keep their defaults.
                try { this.ID = alert.ID; }
                catch { this.ID = System.Guid.Empty; }

                try { this.ItemID = alert.ItemID; }
                catch { }

                try { this.ListID = alert.ListID; }
                catch { this.ListID = System.Guid.Empty; }

                try { this.ListUrl = alert.ListUrl; }
                catch { this.ListUrl = string.Empty; }

                try { this.MatchId = alert.MatchId; }
                catch { }

                try
                {
                    if (alert.Properties != null)
                    {
                        foreach (string key in alert.Properties.Keys)
                        {
                            // If an Add throws partway, the catch keeps the entries already
                            // copied, so Properties can be partial.
                            Properties.Add(key, alert.Properties[key]);
                        }
                    }
                }
                catch { }
            }
        }

        #region Properties
        public AlertFrequency AlertFrequency { get; internal set; }


        public PersistedBaseItem AlertTemplate { get; internal set; }


        public string AlertTemplateName { get; internal set; }

        [Ignore]
        public DateTime AlertTime { get; internal set; }

        [Ignore]
        public AlertType AlertType { get; internal set; }


        public bool AlwaysNotify { get; internal set; }


        public AlertDeliveryChannels DeliveryChannels { get; internal set; }


        public string DynamicRecipient { get; internal set; }


        public EventType EventType { get; internal set; }


        public int EventTypeBitmask { get; internal set; }


        public string Filter { get; internal set; }

        [Ignore]
        public Guid ID { get; internal set; }

        [Ignore]
        internal object Item { get; set; }

        [Ignore]
        public int ItemID { get; internal set; }

        [Ignore]
        internal ListMetadata List { get; set; }

        [Ignore]
        public Guid ListID { get; internal set; }

        [Ignore]
        public string ListUrl { get; internal set; }

        [Ignore]
        public Guid MatchId { get; internal set; }

        [Ignore]
        public Dictionary<string, string> Properties { get; internal set; }


        public AlertStatus Status { get; internal set; }


        public string Title { get; internal set; }


        public Data.Metadata.Security.User User { get; internal set; }


        public int UserId { get; internal set; }

        #endregion


    }
}
