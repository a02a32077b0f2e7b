using System.ComponentModel;

namespace SelsaRen.Diff.Engine.Options
{
    /// <summary>
    /// What a package does when a statement of its script fails (the data compare engine has the same values).
    /// </summary>
    public enum ErrorHandling
    {
        Abort = 1,
        Ignore = 2,
        AskForConfirm = 3,
    }

    /// <summary>
    /// Where a pre- or post-processing script comes from.
    /// </summary>
    public enum ProcessingType
    {
        None,
        Internal,
        External
    }

    /// <summary>
    /// The Visual Studio version a package project is written for.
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
