/*
 * Wraps one diagnostics condition, exposing only the DiagnosticsConditionField value it carries.
 */
using SelsaRen.Common.SharePointLoader.Code.Core;
using Microsoft.SharePoint;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Diagnostics
{
    public class DiagnosticsCondition : BaseMetadata
    {
        #region Constructor
        public DiagnosticsCondition(object spObject) : base(spObject) { }
        #endregion


        #region Properties
        public DiagnosticsConditionField Field { get; internal set; }
        #endregion


    }
}
