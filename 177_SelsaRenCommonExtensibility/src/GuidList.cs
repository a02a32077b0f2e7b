/*
 * Holds package identifiers: a constant string usable in attributes, and the command set GUID
 * parsed once from its string.
 */
using System;

namespace SelsaRen.Common.Extensibility
{
    static class GuidList
    {
        public const string guidStubAddin_PackagePkgString = "6298C024-7BC3-4B48-9DC2-C2DA8141DDC5";
        public const string guidStubAddin_PackageCmdSetString = "3cb47562-e4a7-41eb-9829-18942e7ed211";

        public static readonly Guid guidStubAddin_PackageCmdSet = new Guid(guidStubAddin_PackageCmdSetString);
    };
}
