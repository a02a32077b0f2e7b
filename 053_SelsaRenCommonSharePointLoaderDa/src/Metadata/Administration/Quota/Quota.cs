/*
 * Holds quota limits as plain values: storage and user code each have a maximum and a warning
 * level, while invited users have only a maximum.
 */
using Microsoft.SharePoint.Administration;


namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Quota
{
    public class Quota : AutoSerializingBaseItem
    {
        public Quota(object spObject) : base(spObject)
        {
        }

        public int InvitedUserMaximumLevel { get; set; }

        public ushort QuotaID { get; set; }

        public long StorageMaximumLevel { get; set; }

        public long StorageWarningLevel { get; set; }

        public double UserCodeMaximumLevel { get; set; }

        public double UserCodeWarningLevel { get; set; }
    }

    /// <summary>
    /// Inherits every Quota limit and adds a Name and a Value, which can be set only from inside
    /// the assembly.
    /// </summary>
    public class QuotaTemplate : Quota
    {
        public QuotaTemplate(object spObject) : base(spObject)
        {
        }

        public string Name { get; internal set; }

        public string Value { get; internal set; }
    }
}
