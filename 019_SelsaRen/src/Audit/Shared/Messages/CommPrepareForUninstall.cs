/*
 * Message that adds no properties to its base class.
 */
using System;

namespace SelsaRen.Audit.Shared.Messages
{
    [Serializable]
    public class CommPrepareForUninstall : CommMessageBase
    {
        #region Constructors
        
        public CommPrepareForUninstall()
        {
        }

        #endregion
    }
}
