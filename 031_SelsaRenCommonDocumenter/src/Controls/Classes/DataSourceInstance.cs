using System.Collections.Generic;
using SelsaRen.Common.Documenter.Classes;

namespace SelsaRen.Common.Documenter.Controls.Classes
{
    /// <summary>
    /// Represents data source element. Encapulates DocConnectionInfo.
    /// </summary>
    public class DataSourceInstance
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceInstance"/> class.
        /// </summary>
        /// <param name="instanceType">Instance type</param>
        /// <param name="name">Name</param>
        /// <param name="dbInfo">Connection info</param>
        public DataSourceInstance(
            string instanceType, string name, DocConnectionInfo dbInfo)
        {
            // Every constructor creates Children empty, and it has no setter, so it is never null.
            Children = new List<DataSourceInstance>();
            InstanceType = instanceType;
            Name = name;
            DbInfo = dbInfo;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceInstance"/> class.
        /// </summary>
        /// <param name="parent">Parent DataSourceInstance</param>
        /// <param name="name">Name</param>
        /// <param name="dbInfo">Connection info</param>
        public DataSourceInstance(
            DataSourceInstance parent, string name, DocConnectionInfo dbInfo)
        {
            Children = new List<DataSourceInstance>();
            // A child takes its parent's name as its instance type. A null parent gives a null
            // InstanceType and no ParentInstance.
            InstanceType = parent?.Name;
            ParentInstance = parent;
            Name = name;
            DbInfo = dbInfo;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceInstance"/> class.
        /// </summary>
        /// <param name="name">Name</param>
        public DataSourceInstance(string name)
        {
            Children = new List<DataSourceInstance>();
            Name = name;
            // A root made from a name alone uses that name as its own instance type. It has no
            // DbInfo, so Connected reads false.
            InstanceType = name;
        }

        /// <summary>
        /// List of child instances.
        /// </summary>
        public ICollection<DataSourceInstance> Children { get; }

        /// <summary>
        /// Gets or sets whether this instance has been connected or not.
        /// </summary>
        public bool Connected
        {
            set
            {
                // Without connection info a set is ignored, and reading Connected then gives
                // false.
                if (DbInfo != null)
                {
                    DbInfo.Connected = value;
                }
            }
            get => DbInfo?.Connected ?? false;
        }

        /// <summary>
        /// Gets or sets the connection info.
        /// </summary>
        public DocConnectionInfo DbInfo { get; set; }

        /// <summary>
        /// Gets or sets instance type.
        /// </summary>
        public string InstanceType { get; set; }

        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets parent instance.
        /// </summary>
        public DataSourceInstance ParentInstance { get; }

        /// <summary>
        /// Returns the full path of the name.
        /// </summary>
        public string ShortName => System.IO.Path.GetFullPath(Name);

        /// <summary>
        /// Finds an instance by name.
        /// </summary>
        public DataSourceInstance FindByName(string name)
        {
            // Only direct children are searched and the first match wins. Names are compared with
            // ordinal, case-sensitive string equality. Null means no child matched.
            foreach (var child in Children)
            {
                if (child.Name == name)
                {
                    return child;
                }
            }

            return null;
        }

        /// <summary>
        /// Finds child instance by dbInfo.
        /// </summary>
        /// <param name="dbInfo">Connection info.</param>
        public DataSourceInstance FindInstance(DocConnectionInfo dbInfo)
        {
            foreach (var child in Children)
            {
                // This uses the == operator of DocConnectionInfo, which is reference equality
                // unless that type overloads it.
                if (child.DbInfo == dbInfo)
                {
                    return child;
                }
            }

            return null;
        }
    }
}
