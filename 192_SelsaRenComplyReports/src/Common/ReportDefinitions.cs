/*
 * Serializable container whose single Reports property holds an array of CommonDefinition objects,
 * so a whole set of report definitions can be stored or read as one object graph.
 */
namespace SelsaRen.Comply.Reports.Common
{
    using System;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using System.Xml.Serialization;
    using SelsaRen.Comply.Shared;
    using SelsaRen.Comply.Shared.Types;

    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class ReportDefinitions
    {
        #region AllReports

        /// <summary>
        /// Gets or sets all reports.
        /// </summary> 
        public CommonDefinition[] Reports { get; set; }

        #endregion

    }
}
