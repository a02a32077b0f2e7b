/*
 * Message naming one data source id for deletion, set by the constructor or by the property.
 */
using System;

namespace SelsaRen.Audit.Shared.Messages
{
    [Serializable]
    public class CommReportDataSourceDeleteMessage : CommMessageBase
    {
        #region Constructors

        public CommReportDataSourceDeleteMessage(Guid dataSourceId)
        {
            DataSourceId = dataSourceId;
        }


        /// <summary>
        /// Leaves DataSourceId at the Guid default until the property is set.
        /// </summary>
        public CommReportDataSourceDeleteMessage()
            : base()
        {
            
        }

        #endregion

        #region Properties

        public Guid DataSourceId { get; set; }

        #endregion

    }
}
