namespace SelsaRen.DataDiff.Engine
{
    /// <summary>
    /// One named pre- or post-processing entry of the options: where its script comes from, the
    /// file and the script text, stored as options under fixed keys.
    /// </summary>
    public class ProcessingScript : OptionGroup
    {
        private readonly string m_name;

        internal ProcessingScript(string name)
        {
            CreateIntegerOption("ProcessingScriptType", (int)ProcessingType.None);
            CreateStringOption("ProcessingFile", string.Empty);
            CreateStringOption("ProcessingScript", string.Empty);
            m_name = name;
        }

        public override string Name => m_name;

        public ProcessingType ProcessingScriptType
        {
            get => (ProcessingType)GetOptionAsInteger("ProcessingScriptType");
            set => GetOption("ProcessingScriptType").AsInteger = (int)value;
        }

        public string ProcessingFile
        {
            get => GetOptionAsString("ProcessingFile");
            set => GetOption("ProcessingFile").AsString = value;
        }

        public string Script
        {
            get => GetOptionAsString("ProcessingScript");
            set => GetOption("ProcessingScript").AsString = value;
        }
    }
}
