/*
 * Describes one registered document parser by the file extension it handles, a class id Guid and a
 * ProgId string, as an AutoSerializingBaseItem.
 */
using SelsaRen.Common.SharePointLoader.Code.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public class DocumentParser : AutoSerializingBaseItem
    {
        #region Constructor
        public DocumentParser(Object spObject) : base(spObject) { }
        #endregion



        #region Properties
        /// <summary>
        /// Reads Guid.Empty until assigned, the default of the struct.
        /// </summary>
        public Guid ClassId { get; internal set; }


        public string FileExtension { get; internal set; }


        public string ProgId { get; internal set; }
        #endregion
    }
}
