/*
 * Describes one named processing step as an option group with three entries: a type number, a file
 * path and script text, defaulting to zero and empty strings.
 */
namespace SelsaRen.Diff.Engine.Options
{
    public class ProcessingScript : OptionGroup
    {
        internal ProcessingScript(string name)
        {
            this.CreateIntegerOption("ProcessingScriptType", 0);
            this.CreateStringOption("ProcessingFile", "");
            this.CreateStringOption("ProcessingScript", "");
            // Name is a get-only auto-property, so this constructor is the only place it can be
            // set and it stays fixed for the instance's life.
            this.Name = name;
        }

        public override string Name
        {
            get;
        }

        public string ProcessingFile
        {
            get
            {
                return this.GetOptionAsString("ProcessingFile");
            }
            set
            {
                this.GetOption("ProcessingFile").AsString = value;
            }
        }

        /// <summary>
        /// The stored integer is cast to ProcessingType without validation, so the default 0
        /// becomes that enum's zero value.
        /// </summary>
        public ProcessingType ProcessingScriptType
        {
            get
            {
                return (ProcessingType)this.GetOptionAsInteger("ProcessingScriptType");
            }
            set
            {
                this.GetOption("ProcessingScriptType").AsInteger = (int)value;
            }
        }

        /// <summary>
        /// The property is named Script, but its entry key is ProcessingScript, which is the name
        /// stored settings must use.
        /// </summary>
        public string Script
        {
            get
            {
                return this.GetOptionAsString("ProcessingScript");
            }
            set
            {
                this.GetOption("ProcessingScript").AsString = value;
            }
        }
    }
}
