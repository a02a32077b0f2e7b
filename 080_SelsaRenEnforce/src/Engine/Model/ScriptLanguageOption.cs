/*
 * Presents an OptionBase value as a ScriptLanguage: the accessors unbox the stored objects, so a
 * value of any other type throws when read.
 */
using SelsaRen.Enforce.ScriptingHost;
using System.Xml.Serialization;

namespace SelsaRen.Enforce.Engine.Model
{
    public class ScriptLanguageOption : OptionBase
    {
        internal ScriptLanguageOption() { }
        internal ScriptLanguageOption(ScriptLanguage aDefaultValue)
            : base(aDefaultValue) { }

        public ScriptLanguage ConfigValue
        {
            get { return (ScriptLanguage)(configValue); }
            set
            {
                // Assigning the saved value also resets the running value. After a load or an
                // explicit set, the UI copy matches and IsDirty reads false.
                configValue = value;
                runningValue = value;
            }
        }

        /// <summary>
        /// Kept out of the XML, so only ConfigValue persists.
        /// </summary>
        [XmlIgnore]
        public ScriptLanguage DefaultValue
        {
            get { return (ScriptLanguage)(defaultValue); }
            set { defaultValue = value; }
        }

        [XmlIgnore]
        public ScriptLanguage RunningValue
        {
            get { return (ScriptLanguage)(runningValue); }
            set { runningValue = value; }
        }
    }
}
