/*
 * Message carrying lookup data as an XML string, the time it was loaded, and a user name.
 */
using System;

namespace SelsaRen.Audit.Shared.Messages
{
    [Serializable]
    public class CommReportLookupsGetMessage : CommMessageBase
    {

        #region Properties

        public DateTime LookupsLoadedOn { get; set; }

        public string LookupsXml { get; set; }

        public string Username { get; set; }

        #endregion

    }
}
