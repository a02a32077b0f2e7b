/*
 * Describes one column of a diagnostic table: its name, its size and its SQL Server type, taken
 * from System.Data.SqlDbType.
 */
using System;
using System.Data;
using SelsaRen.Common.SharePointLoader.Code.Core;
using Microsoft.SharePoint;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Diagnostics
{
    public class ColumnDefinition : BaseMetadata
    {
        #region Constructors
        public ColumnDefinition(Object spObject) : base(spObject) { }
        #endregion



        #region Properties
        public string Name { get; internal set; }


        /// <summary>
        /// Set only through the internal setter; this class does no range checking.
        /// </summary>
        public int Size { get; internal set; }


        public SqlDbType Type { get; internal set; }
        #endregion

    }
}
