namespace SelsaRen.Diff.Engine.Options
{
    using System;
    using System.Collections;
    using System.Text;
    using System.Xml;
    using SelsaRen.Diff.Common;
    using SelsaRen.Diff.Properties;

    /// <summary>
    /// Summary description for OptionGroup.
    /// </summary>
    public class OptionGroup
    {
        /// <summary>
        /// Hash table which holds all the options
        /// </summary>
        protected Hashtable OptionsList = new Hashtable();

        /// <summary>
        /// Create an empty group of options
        /// </summary>
        public OptionGroup()
        {
        }

        /// <summary>
        /// Gets / Sets the options as xml format.
        /// </summary>
        public string AsXml
        {
            get
            {
                // Options are written in Hashtable order, which need not match the order they were
                // created in.
                StringBuilder optionsString = new StringBuilder("");

                // The element name comes from Name and the id from the runtime type name. The
                // nested form of the setter needs both to match.
                optionsString.AppendFormat("\t<{0} id=\"{1}\">\r\n",this.Name,this.GetType().Name);
                foreach (Option option in this.OptionsList.Values)
                {
                    optionsString.AppendFormat("\t\t{0}\r\n", option.AsXml);
                }
                optionsString.AppendFormat("\t</{0}>\r\n", this.Name);

                return optionsString.ToString();
            }
            set
            {
                // A null or empty string keeps all current values.
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                //Load the passed xml string
                XmlDocument xmlOptions = new XmlDocument();
                // LoadXml throws XmlException on malformed input.
                xmlOptions.LoadXml(value);

                //If document entry is option name, do required
                if (xmlOptions.DocumentElement.Name == this.Name)
                {
                    //Set the specific option values
                    foreach (System.Xml.XmlElement node in xmlOptions.DocumentElement.ChildNodes)
                    {
                        // When the root is this group's element, its id is not checked. Children
                        // whose id names no option are skipped.
                        if (this.OptionExists(node.GetAttribute("id")))
                        {
                            // The raw text is stored without a type check. For a boolean option,
                            // anything but "1" then reads as false.
                            this.SetOption(node.GetAttribute("id"), node.GetAttribute("val"));
                        }
                    }
                }
                //Else if the document entry is option groups, do required
                else
                {
                    //Try to find an option group whose name is matching to one of
                    //the child nodes of the xml group passed as parameter
                    foreach (System.Xml.XmlElement groupNode in
                                xmlOptions.DocumentElement.SelectNodes("./" + this.Name))
                    {
                        //Update the tab state only if the group name and the xml group are matching
                        if (string.Equals(groupNode.GetAttribute("id"), this.GetType().Name))
                        {
                            //Set the specific option values
                            foreach (System.Xml.XmlElement node in groupNode.ChildNodes)
                            {
                                // This is the nested form, with group elements under some wrapper
                                // root, e.g. several groups' AsXml joined inside one element. Only
                                // groups whose id equals this runtime type name are applied.
                                if (this.OptionExists(node.GetAttribute("id")))
                                {
                                    this.SetOption(node.GetAttribute("id"), node.GetAttribute("val"));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the name of the option group
        /// </summary>
        public virtual string Name
        {
            get
            { 
                // None of the shown subclasses override this, so they all write an element named
                // OptionGroup and are told apart only by the id.
                return "OptionGroup";
            }
        }

        /// <summary>
        /// Get boolean option as boolean
        /// </summary>
        /// <param name="optionName"></param>
        /// <returns></returns>
        public bool GetOptionAsBoolean(string optionName)
        {
            // GetOption throws DiffApplicationException for an unknown name; OptionExists avoids
            // that.
            Option option = this.GetOption(optionName);
            return option.AsBoolean;
        }

        /// <summary>
        /// Get integer option as integer
        /// </summary>
        /// <param name="optionName"></param>
        /// <returns></returns>
        public int GetOptionAsInteger(string optionName)
        {
            Option option = this.GetOption(optionName);
            return option.AsInteger;
        }

        /// <summary>
        /// Gets string options as string
        /// </summary>
        /// <param name="optionName"></param>
        /// <returns></returns>
        public string GetOptionAsString(string optionName)
        {
            Option option = this.GetOption(optionName);
            return option.AsString;
        }

        /// <summary>
        /// Checks if the specified option exist in the group
        /// </summary>
        /// <param name="optionName"></param>
        /// <returns></returns>
        public bool OptionExists(string optionName)
        {
            // Keys compare by ordinal string equality, so option names are case-sensitive; a null
            // name throws ArgumentNullException.
            return this.OptionsList.ContainsKey(optionName);
        }

        /// <summary>
        /// Resets all the options to their default values.
        /// </summary>
        /// <remarks> Each option usually holds its default value
        /// which is specified when the option group is being created.</remarks>
        public void SetDefaults()
        {
            // Each option goes back to the default it was created with.
            foreach (Option option in this.OptionsList.Values)
            {
                option.Reset();
            }
        }

        /// <summary>
        /// Sets option by specified name as specified value
        /// </summary>
        /// <param name="optionName"></param>
        /// <param name="optval"></param>
        public void SetOption(string optionName, string optval)
        {
            Option option = this.GetOption(optionName);
            // No validation is done, so "yes" stored in a boolean option reads as false and in an
            // integer option reads as 0.
            option.AsString = optval;
        }

        /// <summary>
        /// Sets boolean option by specified name with specified boolean value
        /// </summary>
        /// <param name="optionName"></param>
        /// <param name="optval"></param>
        public void SetOption(string optionName, bool optval)
        {
            Option option = GetOption(optionName);
            // Stored as "1" or "0".
            option.AsBoolean = optval;
        }

        /// <summary>
        /// Sets integer option by specified name with specified value
        /// </summary>
        /// <param name="optionName"></param>
        /// <param name="optval"></param>
        public void SetOption(string optionName, int optval)
        {
            Option option = this.GetOption(optionName);
            option.AsInteger = optval;
        }

        /// <summary>
        /// Removes all options from the group
        /// </summary>
        internal void Clear()
        {
            // This removes the options themselves, not just their values. Afterwards OptionExists
            // is false for every name and GetOption throws.
            this.OptionsList.Clear();
        }

        /// <summary>
        /// Creates a new boolean option within the option group
        /// </summary>
        /// <param name="name">Name of the boolean option</param>
        /// <param name="defaultValue">Default value for boolean option</param>
        /// <returns>Newly created boolean option</returns>
        public BooleanOption CreateBooleanOption(string name, bool defaultValue)
        {
            BooleanOption option = new BooleanOption(name, defaultValue);
            // Hashtable.Add throws ArgumentException if the name is already in the group.
            this.OptionsList.Add(name, option);

            return option;
        }

        /// <summary>
        /// Creates a new integer option within the option group
        /// </summary>
        /// <param name="name">Name of the integer option</param>
        /// <param name="defaultValue">Default value for integer option</param>
        /// <returns>Newly created integer option</returns>
        internal IntegerOption CreateIntegerOption(string name, int defaultValue)
        {
            IntegerOption option = new IntegerOption(name, defaultValue);
            this.OptionsList.Add(name, option);

            return option;
        }

        /// <summary>
        /// Creates a new string option within the option group
        /// </summary>
        /// <param name="name">Name of the string option</param>
        /// <param name="defaultValue">Default value for string option</param>
        /// <returns>Newly created string option</returns>
        internal Option CreateStringOption(string name, string defaultValue)
        {
            Option option = new Option(name, defaultValue);
            this.OptionsList.Add(name, option);

            return option;
        }

        /// <summary>
        /// Gets the option instance from the specified name
        /// </summary>
        /// <param name="optionName">Option name that needs to be returned</param>
        /// <returns>Option instance from the specified name from its existing list</returns>
        public Option GetOption(string optionName)
        {
            // Every typed getter and SetOption overload goes through here, so an unknown name
            // throws instead of being created.
            if (this.OptionExists(optionName) == false)
                throw new Common.DiffApplicationException(
                    string.Format(strings.OptionDoesNotExist, optionName));

            return (Option)this.OptionsList[optionName];
        }
    }
}
