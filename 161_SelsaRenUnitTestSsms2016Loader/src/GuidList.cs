using System;

namespace SelsaRen.UnitTest.Ssms2016Loader
{
    /// <summary>
    /// The package's command set (its .vsct, which would name it, is not in the sources: the GUID is this build's own)
    /// </summary>
    static class GuidList
    {
        public const string GuidaxUnitTestSsms2016LoaderCmdSetString = "D49BAB11-28BF-47B6-8B49-3F7EC4B899C2";

        public static readonly Guid GuidaxUnitTestSsms2016LoaderCmdSet = new Guid(GuidaxUnitTestSsms2016LoaderCmdSetString);
    }
}
