/*
 * Message carrying no data of its own beyond CommMessageBase's members.
 */
using System;

namespace SelsaRen.Audit.Shared.Messages
{
    [Serializable]
    public class CommLogsCollectFromAuditing : CommMessageBase
    {
        
    }
}
