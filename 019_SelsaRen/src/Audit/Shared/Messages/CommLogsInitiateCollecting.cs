/*
 * Adds no fields, so only its type and the inherited base fields travel.
 */
using System;

namespace SelsaRen.Audit.Shared.Messages
{
    [Serializable]
    public class CommLogsInitiateCollecting : CommMessageBase
    {
    }
}
