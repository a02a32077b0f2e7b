/*
 * An item that can be picked for a report, with its parent, cloud type and device type.
 */
using SelsaRen.Monitor.Shared.CRD.Types;
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Reports
{
    public class ReportViewItem
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string ParentName { get; set; } = string.Empty;
        public Guid ParentId { get; set; }
        public ServerCloudType CloudType { get; set; }
        public int DeviceType { get; set; }

        /// <summary>
        /// Two items with the same Id are equal even if their Name, parent or types differ, so a
        /// set or Distinct keeps one of them; null and other types are never equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as ReportViewItem;
            return other != null && other.Id == Id;
        }

        /// <summary>
        /// Hashes Id only, so the result stays consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
