/*
 * Describes one processing step as an option group holding a type, a file path and script text,
 * each created with a default and accessed through a typed property. The name is passed in at
 * construction, kept in a field, and exposed read-only through the overridden Name.
 */
namespace SelsaRen.Diff.Engine.Options
{
    public class ProcessingScript : OptionGroup
    {
        private string m_name;

        /// <summary>
        /// Being internal, only code in this assembly can create instances. The type defaults to
        /// Predefined, and the file and script start empty.
        /// </summary>
        internal ProcessingScript(string name)
        {
            CreateIntegerOption("ProcessingScriptType", (int)ProcessingType.Predefined);
            CreateStringOption("ProcessingFile", string.Empty);
            CreateStringOption("ProcessingScript", string.Empty);

            m_name = name;
        }

        public ProcessingType ProcessingScriptType
        {
            get { return (ProcessingType)GetOptionAsInteger("ProcessingScriptType"); }
            set { GetOption("ProcessingScriptType").AsInteger = (int)value; }
        }

        public string ProcessingFile
        {
            get { return GetOptionAsString("ProcessingFile"); }
            set { GetOption("ProcessingFile").AsString = value; }
        }

        /// <summary>
        /// Script is backed by the option key "ProcessingScript", not "Script", matching the key
        /// created in the constructor.
        /// </summary>
        public string Script
        {
            get { return GetOptionAsString("ProcessingScript"); }
            set { GetOption("ProcessingScript").AsString = value; }
        }

        public override string Name
        {
            get { return m_name; }
        }
    }
}
