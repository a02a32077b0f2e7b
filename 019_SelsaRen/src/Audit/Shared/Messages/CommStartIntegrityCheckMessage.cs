using SelsaRen.Audit.Shared.Properties;
using SelsaRen.Audit.Shared.Types;
using System;

namespace SelsaRen.Audit.Shared.Messages
{
    /// <summary>
    /// Message to signal that integrity check should start
    /// </summary>
    [Serializable]
    public class CommStartIntegrityCheckMessage : CommMessageBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommStartIntegrityCheckMessage"/> class.
        /// </summary>
        public CommStartIntegrityCheckMessage()
        {
            // Keep it
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommStartIntegrityCheckMessage"/> class.
        /// </summary>
        /// <param name="selectedDataSource">Data source to inspect</param>
        public CommStartIntegrityCheckMessage(DataSource selectedDataSource)
        {
            // TotalObjectsToInspect stays 0 until it is set.
            SelectedDataSource = selectedDataSource;
        }

        /// <summary>
        /// Gets or sets the data source to inspect.
        /// </summary>
        /// <value>The data source to inspect.</value>
        public DataSource SelectedDataSource { get; set; }

        /// <summary>
        /// Gets or sets the total objects to inspect.
        /// </summary>
        /// <value>The total objects to inspect.</value>
        public long TotalObjectsToInspect { get; set; }
    }
}
