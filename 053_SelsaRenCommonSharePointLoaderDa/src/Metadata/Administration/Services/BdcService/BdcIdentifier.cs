/*
 * An identifier with its byte ordinal number and its System.Type, wrapped from a source object
 * through the BaseMetadata constructor.
 */
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.BdcService
{
    public class BdcIdentifier : BaseMetadata
    {
        #region Properties

        public byte OrdinalNumber { get; internal set; }
        public Type Type { get; internal set; }

        #endregion

        #region Constructor

        public BdcIdentifier(object spObject) : base(spObject)
        {
        }

        #endregion
    }
}
