using SelsaRen.Common.TableauAPI.ServerData;

namespace SelsaRen.Common.TableauLoader.DataModels
{
    /// <summary>
    /// DataSource Workbook Permission data model
    /// </summary>
    public class DataSourcePermission
    {
        /// <summary>
        /// Get or set Data Source Connect Permission level
        /// </summary>
        public string Connect { get; set; }

        /// <summary>
        /// Get or set Data Source Delete Permission level
        /// </summary>
        public string Delete { get; set; }

        /// <summary>
        /// Get or set Data Source Download Permission level
        /// </summary>
        public string Download { get; set; }

        /// <summary>
        /// Get or set Data Source ActualId
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Get or set Data Source Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Get or set Data Source Save Permission level
        /// </summary>
        public string Save { get; set; }

        /// <summary>
        /// Get or set Data Source SetPermissions Permission level
        /// </summary>
        public string SetPermissions { get; set; }

        /// <summary>
        /// Get or set Data Source View Permission level
        /// </summary>
        public string View { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="permissionInfo"></param>
        public DataSourcePermission(string name, DataSourcePermissionInfo permissionInfo)
        {
            // Maps server capability names to the labels shown in documentation, e.g. "Read" to
            // View and "ExportXml" to Download.
            this.Id = permissionInfo.Id;
            this.Name = name;

            // If a capability appears more than once, its last mode wins; names with no case here
            // are ignored.
            foreach (var item in permissionInfo.Permissions)
            {
                switch(item.Name)
                {
                    case "Read":
                        View = item.Mode;
                        break;
                    case "Write":
                        Save = item.Mode;
                        break;
                    case "Connect":
                        Connect = item.Mode;
                        break;
                    case "ExportXml":
                        Download = item.Mode;
                        break;
                    case "Delete":
                        Delete = item.Mode;
                        break;
                    case "ChangePermissions":
                        SetPermissions = item.Mode;
                        break;
                }
            }

            // Capabilities the server did not return become empty strings, so consumers never see
            // null for these six fields.
            if (View == null)
                View = "";
            if (Save == null)
                Save = "";
            if (Connect == null)
                Connect = "";
            if (Download == null)
                Download = "";
            if (Delete == null)
                Delete = "";
            if (SetPermissions == null)
                SetPermissions = "";
        }
    }
}
