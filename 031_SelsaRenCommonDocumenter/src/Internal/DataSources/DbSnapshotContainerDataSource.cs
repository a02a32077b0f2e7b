/*
 * Reads database snapshot entries from a project XML node into SnapshotSelection, a dictionary
 * keyed by each entry's file path. LoadFromXml is the only code here that fills it, and callers
 * read the dictionary afterwards. The connection-options hook is a plain stored delegate.
 */
using System.Xml;
using SelsaRen.Common.Dependency.Internal;
using System.Collections.Generic;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Internal.DataSources
{    
    internal class DbSnapshotContainerDataSource : DataSource
    {
        #region Datasource implementation

        /// <summary>
        /// Gets or sets a method for reading users connection created in GUI client
        /// </summary>
        internal override GetConnectionOptions GetConnectionOptionsEvent
        {
            get;
            set;
        }

        /// <summary>
        /// Datasource implementation
        /// </summary>
        internal override void FinalizeDatasource()
        {
            
        }

        /// <summary>
        /// Datasource implementation
        /// </summary>
        internal override void InitializeDatasource(DocumentGenerator generator)
        {
            
        }

        /// <summary>
        /// Load project relevant information from XML node
        /// </summary>
        /// <param name="node">Input node</param>
        internal override void LoadFromXml(XmlNode node)
        {
            // The foreach casts each child to XmlElement, so a non-element child such as a comment
            // throws InvalidCastException.
            foreach (XmlElement snp in node.ChildNodes)
            {
                if (snp.Name == "Database")
                {
                    DbSnapshotInfo snpInstance = new DbSnapshotInfo();

                    // Every attribute read below must be present. A missing one makes .Value
                    // throw, which stops the load and leaves earlier entries in the dictionary.
                    snpInstance.SnpName = snp.Attributes["SnapshotName"].Value;
                    snpInstance.FilePath = snp.Attributes["FilePath"].Value;
                    snpInstance.DbName = snp.Attributes["DatabaseName"].Value;
                    // int.Parse uses the current culture here and throws FormatException on
                    // non-numeric text.
                    snpInstance.DbVersion = int.Parse(snp.Attributes["DatabaseVersion"].Value);
                    snpInstance.ServerName = snp.Attributes["ServerName"].Value;
                    snpInstance.ServerVersion = int.Parse(snp.Attributes["ServerVersion"].Value);
                    snpInstance.IsSystem = bool.Parse(snp.Attributes["IsSystem"].Value);
                    snpInstance.IsChecked = bool.Parse(snp.Attributes["Checked"].Value);

                    // A second entry with the same FilePath makes Add throw ArgumentException.
                    // Nothing clears the dictionary, so loading the same node twice also throws.
                    SnapshotSelection.Add(snpInstance.FilePath, snpInstance);
                }
            }
        }

        #endregion

        #region Properties

        public Dictionary<string, DbSnapshotInfo> SnapshotSelection = new Dictionary<string, DbSnapshotInfo>();

        #endregion
    }
}
