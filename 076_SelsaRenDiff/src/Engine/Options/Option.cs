namespace SelsaRen.Diff.Engine.Options
{
    /// <summary>
    /// Summary description for Option.
    /// </summary>
    public class Option
    {
        /// <summary>
        /// Current option value
        /// </summary>
        protected string currentValue = "";

        /// <summary>
        /// Option default value
        /// </summary>
        private string defaultValue = "";

        /// <summary>
        /// Create an empty option
        /// </summary>
        public Option()
        {
        }

        /// <summary>
        /// Create an option with a specified name and its default value
        /// </summary>
        /// <param name="aName"></param>
        /// <param name="aDefault"></param>
        internal Option(string aName, string aDefault)
        {
            // Sets the name and default, then copies the default into the current value.
            this.init(aName,aDefault);
        }

        /// <summary>
        /// Gets / Sets the option value as boolean
        /// </summary>
        public bool AsBoolean
        {
            get
            {
                try
                {
                    // Only exactly "1" is true; "true", "True", "0" and "" all read as false.
                    return currentValue == "1";
                }
                catch
                {
                    return false;
                }
            }

            set
            {
                // Booleans are always stored as the text "1" or "0".
                currentValue = value?"1":"0";
            }
        }

        /// <summary>
        /// Gets / Sets the option value as integer
        /// </summary>
        /// <remarks> Internal usage only</remarks>
        internal int AsInteger
        {
            get
            {
                try
                {
                    // Empty, non-numeric or out-of-range text reads as 0, e.g. "abc" or
                    // "3000000000".
                    return int.Parse(currentValue);
                }
                catch
                {
                    return 0;
                }
            }

            set
            {
                currentValue = value.ToString();
            }
        }

        /// <summary>
        /// Gets / Sets the option value as string
        /// </summary>
        /// <remarks> Internal usage only</remarks>
        internal string AsString
        {
            get
            {
                return currentValue;
            }

            set
            {
                this.currentValue = value;
            }
        }

        /// <summary>
        /// Gets / Sets the option value and name as xml
        /// </summary>
        public string AsXml
        {
            get
            {
                // Only the value is XML-encoded; e.g. a<b is written as a&lt;b. The name is
                // written as it is.
                return "<Option id=\"" + this.Name + "\" val=\"" +
                        Helper.XmlHelper.XmlEncode(this.currentValue) + "\"/>";
            }

            set
            {
                System.Xml.XmlDocument xmlOption = new System.Xml.XmlDocument();
                // LoadXml throws on malformed input. The value is taken only when the id matches
                // this Name; otherwise the call changes nothing.
                xmlOption.LoadXml(value);

                //If xml is correct, set the value.
                if (this.Name == xmlOption.DocumentElement.GetAttribute("id"))
                    this.currentValue = xmlOption.DocumentElement.GetAttribute("val");
            }
        }

        /// <summary>
        /// Gets / Sets the option name
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string Name { get; set; } = "";

        /// <summary>
        /// Gets / Sets the option value
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string Value
        {
            get
            {
                return this.currentValue;
            }
            set
            {
                this.currentValue = value;
            }
        }

        /// <summary>
        /// Returns the option value as string
        /// </summary>
        /// <param name="option"></param>
        /// <returns></returns>
        public static implicit operator string (Option option)
        {
            // A null option throws NullReferenceException here.
            return option.Value;
        }

        /// <summary>
        /// Reset the option to default value
        /// </summary>
        internal void Reset()
        {
            // Restores the default given at construction; an option built with the parameterless
            // constructor resets to "".
            this.currentValue = this.defaultValue;
        }

        /// <summary>
        /// Init the option
        /// </summary>
        /// <param name="aName"></param>
        /// <param name="aDefault"></param>
        private void init(string aName, string aDefault)
        {
            this.Name = aName;
            this.defaultValue = aDefault;
            this.Reset();
        }
    }
}
