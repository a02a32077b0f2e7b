/*
 * Wraps form digest settings: whether digests are enabled, whether they expire, and the timeout;
 * the internal constructor means instances come only from this assembly.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Administration
{
    public class FormDigestSettings : AutoSerializingBaseItem
    {
        internal FormDigestSettings(object spObject) : base(spObject)
        {
        }

        #region Properties

        public bool Enabled { get; internal set; }

        public bool Expires { get; internal set; }

        public TimeSpan Timeout { get; internal set; }
        
        #endregion
    }
}
