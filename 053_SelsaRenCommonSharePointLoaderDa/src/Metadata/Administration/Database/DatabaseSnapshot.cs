using Microsoft.SharePoint.Administration;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database
{
    public class DatabaseSnapshot : BaseMetadata
    {
        /// <summary>
        /// Age, Created and Name start at their defaults until this assembly sets them.
        /// </summary>
        internal DatabaseSnapshot(object spObject) : base(spObject)
        {
        }

        //
        // Summary:
        //     Gets the age of the snapshot in milliseconds.
        //
        // Returns:
        //     System.Int32
        public int Age { get; internal set; }

        //
        // Summary:
        //     Gets the UTC time at which the snapshot was created.
        //
        // Returns:
        //     System.DateTime
        public System.DateTime Created { get; internal set; }

        //
        // Summary:
        //     Gets the name of the snapshot.
        //
        // Returns:
        //     System.String
        public string Name { get; internal set; }
    }
}
