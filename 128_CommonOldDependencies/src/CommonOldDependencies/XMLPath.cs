namespace CommonOldDependencies
{
    /// <summary>
    /// Names of resources holding editor syntax definitions, one for each language. Each value is a
    /// dotted resource name under EditorLanguages, not a file system path, so renaming the folder
    /// or the files changes these names.
    /// </summary>
    public class XMLPath
    {
        /// <summary>
        /// File path for the C# logger XML file
        /// </summary>
        public const string CSharpEditor="SelsaRen.Trigger.Utility.EditorLanguages.CSharpEditor.xml";
        /// <summary>
        /// File path for the JScript logger XML file
        /// </summary>
        public const string JScriptEditor="SelsaRen.Trigger.Utility.EditorLanguages.JScriptEditor.xml";
        /// <summary>
        /// File path for the SQL logger XML file
        /// </summary>
        public const string SQLEditor="SelsaRen.Trigger.Utility.EditorLanguages.SQLEditor.xml";
        /// <summary>
        /// File path for the VB.NET logger XML file
        /// </summary>
        public const string VBDotNetEditor="SelsaRen.Trigger.Utility.EditorLanguages.VBDotNetEditor.xml";
        /// <summary>
        /// File path for the VBScript logger XML file
        /// </summary>
        public const string VBScriptEditor="SelsaRen.Trigger.Utility.EditorLanguages.VBScriptEditor.xml";
        /// <summary>
        /// File path for the XML editor logger XML file
        /// </summary>
        public const string XMLEditor="SelsaRen.Trigger.Utility.EditorLanguages.XMLEditor.xml";
    }
}
