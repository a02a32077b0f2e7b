/*
 * Turns a SharePoint build Version into a readable label. The product prefix comes from the major
 * number, followed by the name and short release date of a matching entry in BuildsInfo.AllBuilds.
 * An exact key match is tried first. Failing that, the keys are scanned for a same
 * Major.Minor.Build entry, and then for the highest lower build in the same Major.Minor, whose
 * label gets a trailing asterisk.
 */
using SelsaRen.Common.SharePointLoader.Code.Resources;
using System;
using System.Text;

namespace SelsaRen.Common.SharePointLoader.Code.Helper
{
    /// <summary>
    /// Provides version helper methods
    /// </summary>
    public static class BuildEditionHelper
    {
        /// <summary>
        /// Resolves version text based on version object
        /// </summary>
        /// <param name="spVersion">Version to resolve to text</param>
        /// <returns>Resolved text version</returns>
        public static string ResolveVersion(Version spVersion)
        {
            StringBuilder sbResolvedVersion = new StringBuilder();

            // Only majors 14, 15 and 16 are accepted; any other major throws before the build
            // table is consulted.
            switch (spVersion.Major)
            {
                case 14:
                    sbResolvedVersion.Append("SharePoint 2010 ");
                    break;
                case 15:
                    sbResolvedVersion.Append("SharePoint 2013 ");
                    break;
                case 16:
                    sbResolvedVersion.Append("SharePoint 2016 ");
                    break;
                default:
                    throw new Exception("Not supported SharePoint version");
            }
          

            //Search version in all builds
            if (BuildsInfo.AllBuilds.ContainsKey(spVersion))
            {
                sbResolvedVersion.Append(BuildsInfo.AllBuilds[spVersion].Name);
                sbResolvedVersion.AppendFormat(" ({0})", BuildsInfo.AllBuilds[spVersion].Released.ToShortDateString());
            }
            else
            {
                //Check for builds that hotfixes were applied to
                bool bVersionFound = false;
                int iLastFoundVersion = 0;
                Data.BuildInfo foundBuildInfo = null;

                // Example: for 15.0.4569.1000 with keys 15.0.4420.1017 and 15.0.4569.1506, the
                // second key has the same Build and is appended at once; with only the first key,
                // 4420 is remembered as the nearest lower build.
                foreach (Version ver in BuildsInfo.AllBuilds.Keys)
                {
                    //Check for latest build in minor release
                    if (ver.Major == spVersion.Major &&
                        ver.Minor == spVersion.Minor &&
                        ver.Build < spVersion.Build &&
                        ver.Build > iLastFoundVersion)
                    {
                        iLastFoundVersion = ver.Build;
                        foundBuildInfo = BuildsInfo.AllBuilds[ver];
                    }

                    //if hotfixes applied, also append info about latest applied hotfix
                    if (ver.Major == spVersion.Major &&
                        ver.Minor == spVersion.Minor &&
                        ver.Build == spVersion.Build)
                    {
                        sbResolvedVersion.Append(BuildsInfo.AllBuilds[ver].Name);
                        sbResolvedVersion.AppendFormat(" ({0})", BuildsInfo.AllBuilds[ver].Released.ToShortDateString());

                        bVersionFound = true;
                        // Scanning stops at the first same-build key in enumeration order, and
                        // bVersionFound keeps the nearest-lower fallback from being appended as
                        // well.
                        break;
                    }
                }

                //Cannot find builds
                if(!bVersionFound && foundBuildInfo != null)
                {
                    sbResolvedVersion.Append(foundBuildInfo.Name);
                    sbResolvedVersion.AppendFormat(" ({0})", foundBuildInfo.Released.ToShortDateString());
                    // The asterisk marks a label taken from an earlier build than the one asked
                    // for.
                    sbResolvedVersion.Append("*");
                }
            }

            // If no exact, same-build or lower build was found, only the product prefix with its
            // trailing space is returned.
            return sbResolvedVersion.ToString();
        }
    }
}
