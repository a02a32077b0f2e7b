/*
 * Defines the serializable filter modes: all objects, all except system objects, include, exclude,
 * or none.
 */
using System;

namespace SelsaRen.Comply.Shared
{
    [Serializable]
    public enum ObjectFilterOptions
    {
        AllObjects,
        AllExceptSystemObjects,
        Include,
        Exclude,
        None
    }
}
