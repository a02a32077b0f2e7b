/*
 * Wraps remote event service settings as four TimeSpan timeouts for opening, closing, sending and
 * receiving; all setters are public, so callers outside this assembly may change them.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using Microsoft.SharePoint.Administration;
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Administration
{
    public class RemoteEventServiceSettings : AutoSerializingBaseItem
    {
        public RemoteEventServiceSettings(object spObject) : base(spObject)
        {
        }

        #region Properties

        public TimeSpan CloseTimeout { get; set; }

        public TimeSpan OpenTimeout { get; set; }

        public TimeSpan ReceiveTimeout { get; set; }
        
        public TimeSpan SendTimeout { get; set; }
        #endregion
    }
}
