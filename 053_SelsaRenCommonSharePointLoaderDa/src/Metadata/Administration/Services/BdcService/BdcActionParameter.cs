/*
 * A named parameter with a byte index, plus an internal, Ignore-marked link to a BdcAction that
 * outside code cannot see.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.BdcService
{
    public class BdcActionParameter : BaseMetadata
    {
        #region Properties

        [Ignore]
        internal BdcAction Action { get; set; }
        public byte Index { get; internal set; }
        public string Name { get; internal set; }

        #endregion

        #region Constructor

        public BdcActionParameter(object spObject) : base(spObject)
        {
        }

        #endregion
    }
}
