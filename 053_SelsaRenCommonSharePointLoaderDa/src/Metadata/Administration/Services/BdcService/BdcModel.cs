/*
 * A model with ID, names and a cache flag, plus the two BdcEntity lists AllEntities and
 * OwnedEntities. Nothing here creates those lists, so they stay null until assigned inside this
 * assembly.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.BdcService
{
    public class BdcModel : BaseMetadata
    {
        #region Properties

        public List<BdcEntity> AllEntities { get; internal set; }
        public string DefaultDisplayName { get; internal set; }
        public uint Id { get; internal set; }
        public bool IsCached { get; internal set; }
        public string LocalizedDisplayName { get; internal set; }
        public string Name { get; internal set; }
        public List<BdcEntity> OwnedEntities { get; internal set; }

        #endregion

        #region Constructor

        public BdcModel(object spObject) : base(spObject)
        {
        }

        #endregion
    }
}
