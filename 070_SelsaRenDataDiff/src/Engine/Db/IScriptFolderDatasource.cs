namespace SelsaRen.DataDiff.Engine.Db
{
    using SelsaRen.Common.Scripting;
    using SelsaRen.DataDiff.Engine.ScriptFolder;

    /// <summary>
    /// Settings for a data source loaded from a folder of script files, which has no live server to
    /// provide them.
    /// </summary>
    public interface IScriptFolderDatasource
    {
        /// <summary>
        /// Gets or sets the compatibility level of each table script file.
        /// </summary>
        /// <value>The compatibility level.</value>
        ScriptCompatibilityLevel CompatibilityLevel { get; set; }

        /// <summary>
        /// Gets or sets the default collation name of each script file.
        /// </summary>
        /// <value>The default collation.</value>
        string DefaultCollation { get; set; }

        /// <summary>
        /// Gets or sets the local script path.
        /// </summary>
        /// <value>The local script path.</value>
        string LocalScriptPath { get; set; }
    }
}
