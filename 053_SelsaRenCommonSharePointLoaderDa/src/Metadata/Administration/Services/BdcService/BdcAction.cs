/*
 * Describes an action by name, URL and image URL, with a new-window flag, a byte position and a
 * list of action parameters.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.BdcService
{
    public class BdcAction : BaseMetadata
    {
        #region Properties

        public List<BdcActionParameter> ActionParameters { get; internal set; }

        /// <summary>
        /// Internal link to a BdcEntity, marked Ignore and hidden from code outside this assembly.
        /// </summary>
        [Ignore]
        internal BdcEntity Entity { get; set; }
        public string ImageUrl { get; internal set; }
        public bool IsOpenedInNewWindow { get; internal set; }
        public string Name { get; internal set; }
        public byte Position { get; internal set; }
        public string Url { get; internal set; }

        #endregion

        #region Constructor

        public BdcAction(object spObject) : base(spObject)
        {
        }

        #endregion
    }
}
