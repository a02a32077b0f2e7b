/*
 * XML-serializable container for older internal settings: external diff tool paths, the last and
 * recent wizard connections, and toolbar and evaluation-form flags, read under the root element
 * SourceControlOptionsInternal.
 */
using System;
using System.Xml.Serialization;

namespace SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions
{
    [Serializable]
    [XmlRoot(ElementName = "SourceControlOptionsInternal", IsNullable = false)]
    public class SourceControlOptionsInternal
    {
        private ScConnectionInfo[] m_recentWizardConnections;

        [XmlElement(ElementName = "BeyondCompareToolPath", IsNullable = true)]
        public string BeyondCompareToolPath { get; set; }

        /// <summary>
        /// The element named ShowEvaluationForm holds this property's value as is; nothing inverts
        /// it.
        /// </summary>
        [XmlElement(ElementName = "ShowEvaluationForm")]
        public bool DontShowEvaluationForm { get; set; }

        [XmlElement(ElementName = "ExamDiffProToolPath", IsNullable = true)]
        public string ExamDiffProToolPath { get; set; }

        [XmlElement(ElementName = "KDiff3ToolPath", IsNullable = true)]
        public string KDiff3ToolPath { get; set; }

        [XmlElement(ElementName = "LastWizardConnection", IsNullable = true)]
        public ScConnectionInfo LastWizardConnection { get; set; }

        [XmlElement(ElementName = "SCWizardRecentConnections", IsNullable = true)]
        public ScConnectionInfo[] RecentWizardConnections
        {
            // Never returns null: an unset array reads as a new empty array, so callers can
            // enumerate it without a check.
            get { return m_recentWizardConnections ?? new ScConnectionInfo[0]; }
            set { m_recentWizardConnections = value; }
        }

        public bool ToolbarVisibilitySsms { get; set; } = true;
    }
}
