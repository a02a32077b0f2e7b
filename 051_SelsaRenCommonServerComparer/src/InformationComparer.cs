/*
 * Compares the general information of two servers, such as build, collation, edition, paths,
 * memory, processors and version. It tags the result with ObjectType.SERVER rather than a type of
 * its own. Null comes back only when both sides are missing, since there is no system-object
 * filter. The property checks run only when the base comparison reports Equal, and each is passed
 * this single result.
 */
using System;
using SelsaRen.Common.Shared;
using SelsaRen.Common.ServerLoader;
namespace SelsaRen.Common.ServerComparer
{
    /// <summary>
    /// Declared without an access modifier, so the class is internal and can only be reached from
    /// inside this assembly.
    /// </summary>
    class InformationComparer : BaseComparer<Information>
    {
        public override ComparedObject CompareObjects(Information master, Information target, ComparisonOptions options)
        {
            if (master == null && target == null) return null;
            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.SERVER;
            if (result.Result == ComparisonResult.Equal)

            {
                CompareString("BuildClrVersionString", result, options);
                CompareProps<int>("BuildNumber", result);
                CompareString("Collation", result, options);
                // Collation is checked both as its name string and as the numeric CollationID, and
                // ComparisonStyle is compared as a plain int.
                CompareProps<int>("CollationID", result);
                CompareProps<int>("ComparisonStyle", result);
                CompareString("ComputerNamePhysicalNetBIOS", result, options);
                CompareString("Edition", result, options);
                CompareString("ErrorLogPath", result, options);
                CompareString("FullyQualifiedNetName", result, options);
                CompareProps<bool>("IsCaseSensitive", result);
                CompareProps<bool>("IsClustered", result);
                CompareProps<bool>("IsFullTextInstalled", result);
                CompareProps<bool>("IsHadrEnabled", result);
                CompareProps<bool>("IsSingleUser", result);
                CompareProps<bool>("IsXTPSupported", result);
                CompareString("Language", result, options);
                CompareString("MasterDBLogPath", result, options);
                CompareString("MasterDBPath", result, options);
                // MaxPrecision is compared as a byte, and SqlCharSet and SqlSortOrder further down
                // as short, each next to its name string.
                CompareProps<byte>("MaxPrecision", result);
                CompareString("NetName", result, options);
                CompareString("OSVersion", result, options);
                CompareProps<int>("PhysicalMemory", result);
                CompareString("Platform", result, options);
                CompareProps<int>("Processors", result);
                CompareString("Product", result, options);
                CompareString("ProductLevel", result, options);
                CompareProps<DateTime>("ResourceLastUpdateDateTime", result);
                CompareString("ResourceVersionString", result, options);
                CompareString("RootDirectory", result, options);
                CompareProps<short>("SqlCharSet", result);
                CompareString("SqlCharSetName", result, options);
                CompareProps<short>("SqlSortOrder", result);
                CompareString("SqlSortOrderName", result, options);
                // Version data is checked in several forms: VersionMajor and VersionMinor as ints,
                // VersionString and ServerVersionFullString as strings, and Version,
                // ResourceVersion and BuildClrVersion as System.Version values.
                CompareProps<int>("VersionMajor", result);
                CompareProps<int>("VersionMinor", result);
                CompareString("VersionString", result, options);
                CompareProps<Version>("Version", result);
                // EngineEdition is compared as the Edition enum, while Edition above was compared
                // as a string.
                CompareProps<Edition>("EngineEdition", result);
                CompareProps<Version>("ResourceVersion", result);
                CompareProps<Version>("BuildClrVersion", result);
                CompareString("ServerVersionFullString", result, options);
                CompareString("ServiceName", result, options);
                CompareString("InstanceName", result, options);
                CompareString("Name", result, options);
            }
            return result;
        }
    }
}
