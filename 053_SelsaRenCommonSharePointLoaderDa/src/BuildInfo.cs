/*
 * Pairs a build name with its release date; both are set only from inside this assembly.
 */
using SelsaRen.Common.SharePointLoader.Data;
using SelsaRen.Common.SharePointLoader.Data.Metadata;
using System;

namespace SelsaRen.Common.SharePointLoader.Data
{
    public class BuildInfo
    {
        public string Name { get; internal set; }
        public DateTime Released { get; internal set; }
    }
}
