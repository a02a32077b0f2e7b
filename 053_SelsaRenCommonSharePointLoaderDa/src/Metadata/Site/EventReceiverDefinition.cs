/*
 * Describes one event receiver registration: the host types of the receiver and its parent, its
 * synchronization mode and the receiver event type.
 */
using System;
using SelsaRen.Common.SharePointLoader.Code.Core;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using Microsoft.SharePoint;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Site
{
    public class EventReceiverDefinition : AutoSerializingBaseItem
    {
        internal EventReceiverDefinition(object spObject) : base(spObject) { }

        #region Properties
        public EventHostType HostType { get; internal set; }


        public EventHostType ParentHostType { get; internal set; }


        public EventReceiverSynchronization Synchronization { get; internal set; }


        /// <summary>
        /// An EventReceiverType value, not a .NET Type.
        /// </summary>
        public EventReceiverType Type { get; internal set; }
        #endregion


    }
}
