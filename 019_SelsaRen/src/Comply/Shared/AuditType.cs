/*
 * Defines the serializable audit types: Root, Advanced and Simple.
 */
using System;

namespace SelsaRen.Comply.Shared
{
    [Serializable]
    public enum AuditType
    {
        Root,
        Advanced,
        Simple
    }
}
