/*
 * Keeps the package and command set GUIDs in one place, so the package attributes and the code
 * share the same values.
 */
using System;

namespace SelsaRen.Common.Extensibility
{
    static class GuidList
    {
        /// <summary>
        /// This must stay a const string, because attribute arguments such as the Guid attribute on
        /// Stub2019 accept only compile-time constants.
        /// </summary>
        public const string guidStubAddin_PackagePkgString = "6298C024-7BC3-4B48-9DC2-C2DA8141DDC5";
        /// <summary>
        /// Command Set GUID
        /// </summary>
        public const string guidStubAddin_PackageCmdSetString = "3cb47562-e4a7-41eb-9829-18942e7ed211";
        /// <summary>
        /// Command Set GUID
        /// </summary>
        public static readonly Guid guidStubAddin_PackageCmdSet = new Guid(guidStubAddin_PackageCmdSetString);
    };
}
