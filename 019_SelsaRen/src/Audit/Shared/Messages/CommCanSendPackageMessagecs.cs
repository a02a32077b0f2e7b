/*
 * Message carrying a single yes/no answer in CanSend, which is false until it is set.
 */
using System;

namespace SelsaRen.Audit.Shared.Messages
{
    [Serializable]
    public class CommCanSendPackageMessagecs : CommMessageBase
    {
        #region Constructors

        public CommCanSendPackageMessagecs()
        {
        }

        #endregion

        #region Properties
        
        public bool CanSend { get; set; }
        #endregion
    }
}
