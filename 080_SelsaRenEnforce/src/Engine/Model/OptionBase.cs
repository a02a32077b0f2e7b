/*
 * Keeps three values per option as objects: the saved configuration value, a default, and a
 * running value edited in the UI. Apply commits running into config, the two resets copy back, and
 * IsDirty and IsDefault compare running with config and default.
 */
using System.Xml.Serialization;

namespace SelsaRen.Enforce.Engine.Model
{
    [System.Serializable()]
    public abstract class OptionBase
    {
        protected object configValue; // the saved value
        [XmlIgnore] protected object defaultValue;
        [XmlIgnore] protected object runningValue; // the temporary value held by the UI

        internal OptionBase()
        {
        }

        internal OptionBase(object aDefaultValue)
        {
            Initialize(aDefaultValue);
        }

        public virtual bool IsDefault
        {
            get { return defaultValue.Equals(runningValue); }
        }

        public virtual bool IsDirty
        {
            get { return !configValue.Equals(runningValue); }
        }

        public void Apply()
        {
            configValue = runningValue;
        }

        public virtual void Initialize(object newDefaultValue)
        {
            defaultValue = newDefaultValue;
            // Existing values win: running keeps its value, else takes config, else the new
            // default. Running is set before config is filled, so a loaded config carries over
            // into it.
            runningValue = runningValue == null ? (configValue == null ? newDefaultValue : configValue) : runningValue;
            configValue = configValue == null ? newDefaultValue : configValue;
        }

        public void ResetToConfigValue()
        {
            runningValue = configValue;
        }

        public void ResetToDefaultValue()
        {
            configValue = runningValue = defaultValue;
        }
    }
}
