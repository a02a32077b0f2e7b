/*
 * Bundles the settings for one report run: the common and custom definitions, the user options and
 * the export type, with IsCustom derived from the export type on each read.
 */
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Reports.Shared;
using SelsaRen.Comply.WebForms.Reports.Options;
using System;
using System.Reflection;
using System.Xml.Serialization;
namespace SelsaRen.Comply.Reports
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [XmlInclude(typeof(Period))]
    public class CliReportDefinition
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor, and every property starts null
        /// or at its type's default value.
        /// </summary>
        public CliReportDefinition()
        {
        }

        #region *****PROPERTIES*****
        public CommonDefinition CommonDefinition
        {
            get;
            set;
        }
        public CustomReportDefinition CustomDefinition
        {
            get;
            set;
        }
        public UserOptionsData UserOptions
        {
            get;
            set;
        }
        public ExportReportType ExportReportType
        {
            get;
            set;
        }
        public bool IsCustom
        {
            get
            {
                return ExportReportType == ExportReportType.Custom;
            }
        }
        #endregion *****PROPERTIES*****
    }
}
