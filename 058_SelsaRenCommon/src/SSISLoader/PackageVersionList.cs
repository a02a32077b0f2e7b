using System.Collections.Generic;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Collection of package versions
    /// </summary>
    public class PackageVersionList : List<PackageVersion>
    {
    }
}
