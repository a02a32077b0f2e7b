/*
 * Describes a Lob system by name, ID, display name, system version, cache flag and the type names
 * of its connection manager, entity instance and system utility.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.BdcService
{
    public class BdcLobSystem : BaseMetadata
    {
        #region Properties

        public string ConnectionManagerTypeName { get; internal set; }
        public string DefaultDisplayName { get; internal set; }

        /// <summary>
        /// Entities and LobSystemInstances are held as untyped internal objects marked Ignore, not
        /// as typed lists.
        /// </summary>
        [Ignore]
        internal object Entities { get; set; }
        public string EntityInstanceTypeName { get; internal set; }
        public uint Id { get; internal set; }
        public bool IsCached { get; internal set; }

        [Ignore]
        internal object LobSystemInstances { get; set; }

        public string Name { get; internal set; }
        public string SystemUtilityTypeName { get; internal set; }
        public string SystemVersion { get; internal set; }

        #endregion

        #region Constructor

        public BdcLobSystem(object spObject) : base(spObject)
        {
        }

        #endregion
    }
}
