using SelsaRen.Common.TableauAPI.ServerData;

namespace SelsaRen.Common.TableauLoader.DataModels
{
    /// <summary>
    /// Project Workbook Permission data model
    /// </summary>
    public class ProjectPermission
    {
        /// <summary>
        /// Get or set Project Permissions ID
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Get or set Project Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Get or set Project Leader permission level
        /// </summary>
        public string ProjectLeader { get; set; }

        /// <summary>
        /// Get or set Project Read permission level
        /// </summary>
        public string Read { get; set; }

        /// <summary>
        /// Get or set Project Write permission level
        /// </summary>
        public string Write { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="permissionInfo"></param>
        public ProjectPermission(string name, ProjectPermissionInfo permissionInfo)
        {
            // Only "Read", "Write" and "ProjectLeader" are kept; any other capability name is
            // dropped.
            this.Name = name;
            this.Id = permissionInfo.Id;
            // A repeated capability name keeps the mode of its last occurrence.
            foreach (var item in permissionInfo.Permissions)
            {
                switch(item.Name)
                {
                    case "Read":
                        Read = item.Mode;
                        break;
                    case "Write":
                        Write = item.Mode;
                        break;
                    case "ProjectLeader":
                        ProjectLeader = item.Mode;
                        break;

                }
            }
            // Missing capabilities become "" rather than null, so output always has a value in
            // every column.
            if (Read == null)
                Read = "";
            if (Write == null)
                Write = "";
            if (ProjectLeader == null)
                ProjectLeader = "";
        }
    }
}
