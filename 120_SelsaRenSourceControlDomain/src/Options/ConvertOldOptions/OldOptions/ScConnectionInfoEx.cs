using System.ComponentModel;
using System.Xml.Serialization;

namespace SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions
{
    /// <summary>
    /// Connection info together with its comparison settings and project state flags. The
    /// constructor leaves ScConnectionInfo null, so code that reads it must handle a missing
    /// element.
    /// </summary>
    public class ScConnectionInfoEx
    {
        public ScConnectionInfoEx()
        {
            ScConnectionInfo = null;
            DbTypeToFileNameMap = null;
        }

        [XmlElement("ComparisonOptions")]
        public ComparisonOptions ComparisonOptions
        { get; set; }

        public DbTypeToFileNameMap DbTypeToFileNameMap
        { get; set; }

        /// <summary>
        /// Remembers the commit status of the project if commit was done <see langword="false"/>
        /// if it wasn't done <see langword="true"/>, <see langword="null"/> it hasn't been saving
        /// the state, <see cref="NewApplicationOptions.NewProjectCreated"/> is set <see langword="true"/>
        /// </summary>
        [XmlElement(ElementName = "InitialCommitCompleted", IsNullable = true)]
        public bool? InitialCommitCompleted
        { get; set; }

        /// <summary>
        /// Remembers if user has completed initial comparison after he has
        /// choosen scripts from repositroy.
        /// </summary>
        [XmlElement(ElementName = "InitialComparisonCompleted", IsNullable = false)]
        public bool InitialComparisonCompleted { get; set; }

        [DisplayName("LinkedDatabaseInOffline")]
        [XmlElement(ElementName = "LinkedDatabaseInOffline", IsNullable = false)]
        [Description("Remembers if user worked before closing SSMS with this db in offline mode.")]
        public bool LinkedDatabaseInOffline { get; set; }

        [XmlElement("SCConnectionInfo")]
        public ScConnectionInfo ScConnectionInfo { get; set; }
    }
}
