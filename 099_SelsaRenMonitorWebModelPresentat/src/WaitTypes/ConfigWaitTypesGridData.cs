/*
 * One row in the wait type settings grid: an Id, a name, a category, and flags for important,
 * selected and help content.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.WaitTypes
{
    public class ConfigWaitTypesGridData
    {
        public Guid WaitTypeId { get; set; }
        public string WaitTypeName { get; set; }
        public string CategoryName { get; set; }
        public bool IsImportant { get; set; }
        public bool IsSelected { get; set; }
        public bool HasHelpContent { get; set; }
    }
}
