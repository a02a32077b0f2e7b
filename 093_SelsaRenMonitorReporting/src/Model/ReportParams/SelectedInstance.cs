using System;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Reporting.Model.ReportParams
{
    /// <summary>
    /// Selected instance object used for report parameters
    /// </summary>
    [Serializable]
    public class SelectedInstance
    {
        /// <summary>
        /// Selected instance Id
        /// </summary>
        public Guid Id { get; set; } = Guid.Empty;

        /// <summary>
        /// Selected instance name
        /// </summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Selected instance parent Id
        /// </summary>
        public Guid ParentId { get; set; } = Guid.Empty;

        /// <summary>
        /// Selected instance parent name
        /// </summary>
        public string ParentName { get; set; } = string.Empty;

        /// <summary>
        /// List of child instances
        /// </summary>
        public List<SelectedInstance> Children { get; set; } = new List<SelectedInstance>();

        /// <summary>
        /// Instance full name
        /// </summary>
        public string FullName => Name == ParentName
            ? ParentName 
            : Name;

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public SelectedInstance() { }

        #endregion

    }
}
