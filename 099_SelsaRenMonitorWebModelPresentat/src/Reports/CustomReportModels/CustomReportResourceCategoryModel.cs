/*
 * Describes one resource category: an id, a name and two plain flags, IsSingleResource and
 * IsSingleSource, with no rule enforced here.
 */
using SelsaRen.Monitor.Web.Model.Util;
using System.Xml.Serialization;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Reports.CustomReportModels
{
    public class CustomReportResourceCategoryModel
    {
        #region Properties

        public int Id { get; set; }

        public string Name { get; set; }

        public bool IsSingleResource { get; set; }

        public bool IsSingleSource { get; set; }

        #endregion
    }
}
