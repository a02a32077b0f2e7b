using SelsaRen.Common.TableauAPI.ServerData;

namespace SelsaRen.Common.TableauLoader.DataModels
{
    /// <summary>
    /// Workbook Permission data model
    /// </summary>
    public class WorkbookPermission
    {
        /// <summary>
        /// Get or set Workbook Add Comments Permission level
        /// </summary>
        public string AddComments { get; set; }

        /// <summary>
        /// Get or set Workbook Delete Permission level
        /// </summary>
        public string Delete { get; set; }

        /// <summary>
        /// Get or set Workbook Download Permission level
        /// </summary>
        public string Download { get; set; }

        /// <summary>
        /// Get or set Workbook Export Image Permission level
        /// </summary>
        public string ExportImage { get; set; }

        /// <summary>
        /// Get or set Workbook Filter Permission level
        /// </summary>
        public string Filter { get; set; }

        /// <summary>
        /// Get or set Workbook Full Data Permission level
        /// </summary>
        public string FullData { get; set; }

        /// <summary>
        /// Get or set Workbook ActualId
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Get or set Workbook Move Permission level
        /// </summary>
        public string Move { get; set; }

        /// <summary>
        /// Get or set Workbook Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Get or set Workbook Read Permission level
        /// </summary>
        public string Read { get; set; }

        /// <summary>
        /// Get or set Workbook Set Permissions Permission level
        /// </summary>
        public string SetPermissions { get; set; }

        /// <summary>
        /// Get or set Share Customized Permission level
        /// </summary>
        public string ShareCustomized { get; set; }

        /// <summary>
        /// Summary Data
        /// </summary>
        public string SummaryData { get; set; }

        /// <summary>
        /// Get or set Workbook View Comments Permission level
        /// </summary>
        public string ViewComments { get; set; }

        /// <summary>
        /// Get or set Workbook Web Edit Permission level
        /// </summary>
        public string WebEdit { get; set; }

        /// <summary>
        /// Get or set Workbook Write Permission level
        /// </summary>
        public string Write { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="permissionInfo"></param>
        public WorkbookPermission(string name, WorkbookPermissionInfo permissionInfo)
        {
            // Server capability names are mapped to the documentation labels, e.g.
            // "ViewUnderlyingData" to FullData, "ExportData" to SummaryData and "ChangeHierarchy"
            // to Move.
            Name = name;
            Id = permissionInfo.Id;
            // If a name repeats, the last mode seen wins; unknown names are ignored.
            foreach (var item in permissionInfo.Permissions)
            {
                switch (item.Name)
                {
                    case "Read":
                        Read = item.Mode;
                        break;
                    case "Write":
                        Write = item.Mode;
                        break;
                    case "Filter":
                        Filter = item.Mode;
                        break;
                    // The server name differs from the property name, so a search by property name
                    // will not find this mapping.
                    case "ViewUnderlyingData":
                        FullData = item.Mode;
                        break;
                    case "ExportImage":
                        ExportImage = item.Mode;
                        break;
                    // "ExportData" fills SummaryData, while "ExportXml" below fills Download; the
                    // two must not be swapped.
                    case "ExportData":
                        SummaryData = item.Mode;
                        break;
                    case "AddComment":
                        AddComments = item.Mode;
                        break;
                    case "ViewComments":
                        ViewComments = item.Mode;
                        break;
                    // "ShareView" is stored under ShareCustomized.
                    case "ShareView":
                        ShareCustomized = item.Mode;
                        break;
                    case "Delete":
                        Delete = item.Mode;
                        break;
                    // "WebAuthoring" is stored under WebEdit.
                    case "WebAuthoring":
                        WebEdit = item.Mode;
                        break;
                    case "ExportXml":
                        Download = item.Mode;
                        break;
                    case "ChangePermissions":
                        SetPermissions = item.Mode;
                        break;
                    case "ChangeHierarchy":
                        Move = item.Mode;
                        break;
                }
            }

            // Every capability the server did not report becomes "", so all fourteen fields are
            // non-null after construction.
            if (Read == null)
                Read = "";
            if (Write == null)
                Write = "";
            if (Filter == null)
                Filter = "";
            if (FullData == null)
                FullData = "";
            if (ExportImage == null)
                ExportImage = "";
            if (SummaryData == null)
                SummaryData = "";
            if (AddComments == null)
                AddComments = "";
            if (ViewComments == null)
                ViewComments = "";
            if (ShareCustomized == null)
                ShareCustomized = "";
            if (Delete == null)
                Delete = "";
            if (WebEdit == null)
                WebEdit = "";
            if (Download == null)
                Download = "";
            if (SetPermissions == null)
                SetPermissions = "";
            if (Move == null)
                Move = "";

        }
    }
}
