/*
 * Defines the serializable choices for which objects an audit covers.
 */
using System;

namespace SelsaRen.Comply.Shared
{
    [Serializable]
    public enum ObjectFilter
    {
        AllObjects,
        AllExceptSystemObjects,
        Custom
    }
}
