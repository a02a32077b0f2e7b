/*
 * Turns one scheduled discovery entry into an ordered list of name and value rows for display.
 * Fixed schedule fields come first, then each scan flag as "Yes" or "No". Domain name, IP range
 * and port range rows are added only when their scan is enabled. The last row joins the
 * notification addresses into one string. selectedRow and its DiscoveryOptions must be non-null,
 * and Description reads through ScheduleInf, so that must be set too.
 */
using System.Collections.Generic;

namespace SelsaRen.Discover.UI.Classes
{
    internal class CreateDetails
    {
        public List<Property> Create(SchedulerClass selectedRow)
        {
            List<Property> list = new List<Property>();

            list.Add(new Property("Schedule name", selectedRow.Schedule));
            list.Add(new Property("Schedule ID", selectedRow.ID));
            list.Add(new Property("Description", selectedRow.Description));
            list.Add(new Property("Status", selectedRow.Status));
            list.Add(new Property("Last run", selectedRow.LastRun));
            list.Add(new Property("Next run", selectedRow.NextRun));
            list.Add(new Property("Result", selectedRow.Result));
            list.Add(new Property("Domain scan", selectedRow.DiscoveryOptions.DomainScanEnabled ? "Yes" : "No"));
            // Conditional rows change the list length: with domain, IP and port scans all off the
            // list has 18 rows, and with all three on it has 23.
            if (selectedRow.DiscoveryOptions.DomainScanEnabled)
            {
                list.Add(new Property("Domain name", selectedRow.DiscoveryOptions.DomainName));
            }
            list.Add(new Property("IP scan", selectedRow.DiscoveryOptions.IpScanEnabled ? "Yes" : "No"));
            if (selectedRow.DiscoveryOptions.IpScanEnabled)
            {
                list.Add(new Property("IP rang from", selectedRow.DiscoveryOptions.IpRangeFrom));
                list.Add(new Property("IP rang to", selectedRow.DiscoveryOptions.IpRangeTo));
            }
            list.Add(new Property("Port scan", selectedRow.DiscoveryOptions.PortScanEnabled ? "Yes" : "No"));
            if (selectedRow.DiscoveryOptions.PortScanEnabled)
            {
                // Port bounds are ints and are converted with ToString, while the IP bounds are
                // already strings.
                list.Add(new Property("Port rang from", selectedRow.DiscoveryOptions.PortRangeFrom.ToString()));
                list.Add(new Property("Port rang to", selectedRow.DiscoveryOptions.PortRangeTo.ToString()));
            }
            list.Add(new Property("SCM scan", selectedRow.DiscoveryOptions.ScmScanEnabled ? "Yes" : "No"));
            list.Add(new Property("SSRP scan", selectedRow.DiscoveryOptions.SsrpScanEnabled ? "Yes" : "No"));
            list.Add(new Property("WMI scan", selectedRow.DiscoveryOptions.WmiScanEnabled ? "Yes" : "No"));
            list.Add(new Property("SQL instance scan", selectedRow.DiscoveryOptions.SQLScanEnabled ? "Yes" : "No"));
            list.Add(new Property("SSAS instance scan", selectedRow.DiscoveryOptions.SSASScanEnabled ? "Yes" : "No"));
            list.Add(new Property("SSIS instance scan", selectedRow.DiscoveryOptions.SSISScanEnabled ? "Yes" : "No"));
            list.Add(new Property("SSRS instance scan", selectedRow.DiscoveryOptions.SSRSScanEnabled ? "Yes" : "No"));

            string emails = "";
            int count = 0;
            if (selectedRow.NotificationInfo != null)
            {
                // count tracks the foreach position, so each address is read by index in the same
                // order as the loop variable.
                foreach (string email in selectedRow.NotificationInfo.EmailAddresses)
                {
                    string address = selectedRow.NotificationInfo.EmailAddresses[count];
                    emails = emails + address + "; ";
                    ++count;
                }
                // Drops the trailing "; " separator: addresses "a@x" and "b@y" build "a@x; b@y; ",
                // which ends up as "a@x; b@y".
                if (emails.Length > 2)
                    emails = emails.Remove(emails.Length - 2);
            }
            // This row is always added; its value is empty when NotificationInfo is null or has no
            // addresses.
            list.Add(new Property("Send notification", emails));

            return list;
        }
    }
}
