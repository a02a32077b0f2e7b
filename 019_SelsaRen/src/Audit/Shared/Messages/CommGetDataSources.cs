/*
 * Message carrying a list of data sources, given to the constructor or set later.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Audit.Shared.Messages
{
    [Serializable]
    public class CommGetDataSources : CommMessageBase
    {
        #region Constructors

        public CommGetDataSources()
        {

        }

        /// <summary>
        /// Keeps the caller's list reference rather than a copy. The parameterless constructor
        /// leaves it null.
        /// </summary>
        public CommGetDataSources(List<Types.DataSource> dataSources)
        {
            DataSources = dataSources;
        }

        #endregion

        #region Properties

        public List<Types.DataSource> DataSources { get; set; }

        #endregion

    }
}
