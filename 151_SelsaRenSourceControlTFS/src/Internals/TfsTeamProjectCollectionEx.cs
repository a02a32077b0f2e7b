using System;
using Microsoft.TeamFoundation.Build.Client;
using Microsoft.TeamFoundation.Client;

namespace SelsaRen.SourceControl.TFS.Internals
{
    internal enum TfsVersion
    {
        Tfs2008,
        Tfs2010,
        Tfs2012,
        Tfs2013,
        Tfs2015,
        Tfs2017,
        Vso
    }

    internal static class TfsTeamProjectCollectionEx
    {
        internal static TfsVersion GetVersion(this TfsTeamProjectCollection coll)
        {
            // Checks run oldest first; each later check assumes the earlier ones found no match.
            if (coll == null)
            {
                throw new ArgumentNullException("coll");
            }

            // A collection without a configuration server is treated as 2008.
            if (coll.ConfigurationServer == null)
            {
                return TfsVersion.Tfs2008;
            }

            var buildServer = coll.GetService<IBuildServer>();

            // With no version string, the build server version is used. An unlisted value falls
            // through to the string check, which throws on null.
            if (coll.ServerDataProvider.ServerVersion == null)
            {
                switch (buildServer.BuildServerVersion)
                {
                    // 3 is the integer value for a Team Foundation Server 2010 instance.
                    case BuildServerVersion.V3:
                    {
                        return TfsVersion.Tfs2010;
                    }

                    // 4 is the integer value for a Team Foundation Server 2012 instance.
                    case BuildServerVersion.V4:
                    {
                        return TfsVersion.Tfs2012;
                    }

                    // 5 is the integer value for a Team Foundation Server 2013 instance.
                    case BuildServerVersion.V5:
                    {
                        return TfsVersion.Tfs2013;
                    }
                }
            }

            // 14.x is Team Foundation Server 2015 version
            if (coll.ServerDataProvider.ServerVersion.Contains("14."))
            {
                return TfsVersion.Tfs2015;
            }

            // 15.x is Team Foundation Server 2017 version
            return TfsVersion.Tfs2017;
        }
    }
}
