using SelsaRen.Common.TableauAPI.RESTHelpers;
using SelsaRen.Common.TableauAPI.RESTRequests;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SelsaRen.Common.TableauLoader.DataModels
{
    /// <summary>
    /// Schedule data model
    /// </summary>
    public class Schedule
    {
        private string m_createdAt;
        private string m_nextRunAt;
        private string m_state;
        private string m_type;
        private string m_updatedAt;

        /// <summary>
        /// Get or set Schedule creation date and time
        /// </summary>
        public string CreatedAt
        {
            // Each date setter stores reformatted text, e.g. "2018-01-02T09:30:00Z" becomes "Jan
            // 02, 2018, 9:30 AM".
            get { return m_createdAt; }
            set
            {
                // Parsing and formatting use the US culture without changing the thread culture.
                CultureInfo ci = new CultureInfo("en-US");

                // Throws on null or on any string not exactly in this layout; "Z" is matched
                // literally, so no time zone conversion happens.
                DateTime date = DateTime.ParseExact(value, "yyyy-MM-ddTHH:mm:ssZ", ci);
                this.m_createdAt = date.ToString("MMM dd, yyyy, h:mm tt", ci);
            }
        }

        /// <summary>
        /// Get or set Schedule Frequency (daily/weekly...)
        /// </summary>
        public string Frequency { get; set; }

        /// <summary>
        /// Get or set Schedule ID
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Get or set Schedule name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Get or set next Run date
        /// </summary>
        public string NextRunAt
        {
            get { return m_nextRunAt; }
            set
            {
                // Same parse as CreatedAt; a schedule with no next run date stores null.
                if (string.IsNullOrEmpty(value))
                {
                    this.m_nextRunAt = null;
                    return;
                }
                CultureInfo ci = new CultureInfo("en-US");

                DateTime date = DateTime.ParseExact(value, "yyyy-MM-ddTHH:mm:ssZ", ci);
                this.m_nextRunAt = date.ToString("MMM dd, yyyy, h:mm tt", ci);
            }
        }

        /// <summary>
        /// Get or set Schedul priority
        /// </summary>
        public string Priority { get; set; }

        /// <summary>
        /// Get or set is schedule enabled or disabled
        /// </summary>
        public string State
        {
            get
            {
                return m_state;
            }
            set
            {
                // Anything other than exactly "Active", including null or a different case, is
                // stored as "Disabled".
                m_state = (value == "Active") ? "Enabled" : "Disabled";
            }
        }

        /// <summary>
        /// Get or set a list of the schedule subscriptions
        /// </summary>
        public List<Subscription> Subscriptions { get; set; }

        /// <summary>
        /// Get or set Schedule refresh type :  Extract Refresh or Subscription
        /// </summary>
        public string Type
        {
            get
            {
                return m_type;
            }
            set
            {
                // Only "Extract" is renamed; other values, including null, pass through unchanged.
                m_type = (value == "Extract") ? "Extract Refresh" : value;
            }
        }

        /// <summary>
        /// Get or set Schedule last update date and time
        /// </summary>
        public string UpdatedAt
        {
            get { return m_updatedAt; }
            set
            {
                // The US culture is used here without changing the thread culture.
                CultureInfo ci = new CultureInfo("en-US");

                DateTime date = DateTime.ParseExact(value, "yyyy-MM-ddTHH:mm:ssZ", ci);
                this.m_updatedAt = date.ToString("MMM dd, yyyy, h:mm tt", ci);
            }
        }

        /// <summary>
        /// Relaods all metadata related to schedule
        /// </summary>
        public void ReloadAllMetadata()
        {
            // Rebuilt from scratch each call, so repeated reloads do not duplicate entries.
            Subscriptions = new List<Subscription>();
            // Reads the site-wide cached subscription list; results depend on that list being
            // populated first.
            foreach (var item in Site.StaticSubscriptions)
            {
                if (item.ScheduleId == this.Id)
                    Subscriptions.Add(item);
            }
        }
    }
}
