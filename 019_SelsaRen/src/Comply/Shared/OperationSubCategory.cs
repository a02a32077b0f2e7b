/*
 * Defines the serializable kinds of object-definition change: none, create, alter or drop.
 */
using System;

namespace SelsaRen.Comply.Shared
{
    [Serializable]
    [System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=true)]
    public enum OperationSubCategory
    {
        None,
        Create,
        Alter,
        Drop
    }
}
