/*
 * Lists Visual Studio versions, each carrying a display label in a Description attribute.
 */
using System.ComponentModel;

namespace SelsaRen.DataDiff.Engine
{
    /// <summary>
    /// Values run from 0 to 7 in declaration order, so inserting a member in the middle changes the
    /// numbers of every member after it. The label text comes from the attribute, not from the
    /// member name.
    /// </summary>
    public enum VisualStudioVersion
    {
        [Description("Visual Studio 2005")]
        VisualStudio2005,
        [Description("Visual Studio 2008")]
        VisualStudio2008,
        [Description("Visual Studio 2010")]
        VisualStudio2010,
        [Description("Visual Studio 2012")]
        VisualStudio2012,
        [Description("Visual Studio 2013")]
        VisualStudio2013,
        [Description("Visual Studio 2015")]
        VisualStudio2015,
        [Description("Visual Studio 2017")]
        VisualStudio2017,
        [Description("Visual Studio 2019")]
        VisualStudio2019,
    }
}
