using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Diff.Engine.Helper;

namespace SelsaRen.Diff.Engine.Options
{
    /// <remarks>
    /// Project settings definitions class
    /// </remarks>
	internal class Option
	{

		protected string currentValue = "";

        private string name = "";
        private string defaultValue = "";

		/// <summary>
		/// Creates an instance of the class
		/// </summary>
		/// <remarks>
		/// Required by the XML Serializer
		/// </remarks>
		public Option()
		{
		}

        internal Option(string aName, string aDefault)
        {
            this.Init(aName, aDefault);
        }

		private void Init(string aName, string aDefault)
		{
			this.name = aName;
			this.defaultValue = aDefault;
			Reset();
		}
    #region Field access methods
		internal int AsInteger
		{
			get { try { return Int32.Parse(this.currentValue); } catch { return 0; } }
			set { this.currentValue = value.ToString(); }
		}
        internal bool AsBoolean
        {
            // Only the exact text "1" is true; "true", "True" or "0" all read as false.
            get { try { return this.currentValue == "1"; } catch { return false; } }
            set { this.currentValue = value ? "1" : "0"; }
        }
        internal string AsString
        {
            get { return this.currentValue; }
            set { this.currentValue = value; }
        }
		#endregion
    #region Property setters & getters
		/// <remarks>
		///  field holding the name of the property
		/// </remarks>
		[XmlAttribute()]
		public string Name 
		{
			get { return this.name; }
			set { this.name = value; }
		}

		/// <remarks>
		///  field holding the value for the property
		/// </remarks>
		[XmlAttribute()]
		public string Value 
		{
			get { return this.currentValue; }
			set { this.currentValue = value; }
		}
		#endregion

		/// <remarks>
		/// Resets Option value to its default (initialization) value
		/// </remarks>
		internal void Reset()
		{
            this.currentValue = this.defaultValue;
		}


        /// <summary>
        /// Gets or sets the option as XML
        /// </summary>
        public string AsXml
        {
            get
            {
                // Only the value is XML-encoded; the name is written as is.
                return string.Format("<Option id=\"{0}\" val=\"{1}\"/>", this.Name, XmlHelper.XmlEncode(currentValue));
            }
            set
            {
                // XmlResolver is null so no external entities or DTDs are fetched while parsing. A
                // value whose id differs from this option's name is ignored.
                System.Xml.XmlDocument settingsDoc = new XmlDocument();
                settingsDoc.XmlResolver = null;
                settingsDoc.LoadXml(value);
                if (this.Name == settingsDoc.DocumentElement.GetAttribute("id"))
                {
                    this.currentValue = settingsDoc.DocumentElement.GetAttribute("val");
                }
            }
        }      

		/// <summary>
		/// Returns the raw stored string, so for a BooleanOption the result is "1" or "0".
		/// </summary>
		public static implicit operator string ( Option option )
		{	
			return option.Value;
		}        
	}

    /// <summary>
    /// Class for storing bool settings
    /// </summary>
    internal class BooleanOption : Option
    {
        internal BooleanOption(string aName, bool aDefault) : base(aName,aDefault ? "1":"0")
        {
        }
        
        #region Property setters & getters
        /// <remarks>
        ///  property holding the Value for the bool property
        /// </remarks>
        [XmlAttribute()]
        public new bool Value 
        {
            get { return this.currentValue == "1"; }
            set { this.currentValue = value ? "1" : "0"; }
        }
        #endregion
        
        #region Operators
	    public static implicit operator bool ( BooleanOption option )
	    {	
		    return option.Value;
	    }
        #endregion
    }

	/// <summary>
	/// Class for storing int settings
	/// </summary>
	internal class IntegerOption : Option
	{
        internal IntegerOption(string aName, int aDefault) : base(aName, aDefault.ToString())
        {
        }
		#region Property setters & getters
		/// <remarks>
		///  property holding the Value for the int property
		/// </remarks>
		[XmlAttribute()]
		public new int Value 
		{
            // Unparsable or overflowing text such as "abc" or "99999999999" reads as 0.
            get { try { return Int32.Parse(this.currentValue); } catch { return 0; } }
			set { this.currentValue = value.ToString(); }
		}
		#endregion
    #region Operators
		public static implicit operator int ( IntegerOption option )
		{	
			return option.Value;
		}
    #endregion
	}

    /// <summary>
    /// Class for grouping bunch of diffent options.
    /// Can be used as base class for specific option group if it needs to be somehow specific.
    /// Default options groups should be configured as options groups by overriding Name property.
    /// </summary>
    public class OptionGroup
    {
        /// <summary>
        /// Keyed by option name. Hashtable gives no fixed order, so the order of options in AsXml
        /// can vary.
        /// </summary>
        protected Hashtable OptionsList = new Hashtable();

        /// <summary>
        /// Creates an instance of the class
        /// </summary>
        public OptionGroup()
        {
        }

        #region Methods

        #region Create Option
        /// <summary>
        /// Create boolean option and add it to local list
        /// </summary>
        /// <param name="name">Option name.</param>
        /// <param name="defaultValue">Option default value.</param>
        /// <returns>BooleanOption</returns>
        internal BooleanOption CreateBooleanOption(string name, bool defaultValue)
        {
            BooleanOption newOption = new BooleanOption(name, defaultValue);
            // Hashtable.Add throws on a duplicate name, so each name can be created only once per
            // group.
            this.OptionsList.Add(name, newOption);
            return newOption;
        }

        /// <summary>
        /// CreateIntegerOption and add it to local list
        /// </summary>
        /// <param name="name">Option name.</param>
        /// <param name="defaultValue">Option default value.</param>
        /// <returns>IntegerOption</returns>
        internal IntegerOption CreateIntegerOption(string name, int defaultValue)
        {
            IntegerOption newOption = new IntegerOption(name, defaultValue);
            this.OptionsList.Add(name, newOption);
            return newOption;
        }

        /// <summary>
        /// Create string option and add it to local list
        /// </summary>
        /// <param name="name">Option name.</param>
        /// <param name="defaultValue">Option default value.</param>
        /// <returns>Option</returns>
        internal Option CreateStringOption(string name, string defaultValue)
        {
            Option newOption = new Option(name, defaultValue);
            this.OptionsList.Add(name, newOption);
            return newOption;
        }
        #endregion

        /// <summary>
        /// Removes all options from the list.
        /// </summary>
        internal void Clear()
        {
            this.OptionsList.Clear();
        }

        /// <summary>
        /// Indicates whether specific option exists
        /// </summary>
        /// <param name="optionName">Option name to verify existence.</param>
        /// <returns>True if option exists.</returns>
        public bool OptionExists(string optionName)
        {
            return this.OptionsList.ContainsKey(optionName);
        }

        /// <summary>
        /// Get option by name
        /// </summary>
        /// <param name="optionName">Option name</param>
        /// <returns>Option.</returns>
        internal Option GetOption(string optionName)
        {
            // Search for the given option.
            if (!OptionExists(optionName))
            {
                // Unknown names throw rather than return null, so SetOption and GetOptionAs* fail
                // for options the group did not create.
                throw new SelsaRen.Diff.Common.DiffApplicationException(
                    string.Format(Properties.strings.OptionDoesNotExist, optionName));
            }

            return (Option)this.OptionsList[optionName];
        }

        /// <summary>
        /// Set option's value.
        /// </summary>
        /// <param name="optionName">Name of the option.</param>
        /// <param name="optval">New option value.</param>
        public void SetOption(string optionName, string optval)
        {
            GetOption(optionName).AsString = optval;
        }

        public void SetOption(string optionName, bool optval)
        {
            GetOption(optionName).AsBoolean = optval;
        }

        public void SetOption(string optionName, int optval)
        {
            GetOption(optionName).AsInteger = optval;
        }

        /// <summary>
        /// Get option's string value.
        /// </summary>
        /// <param name="optionName">Name of the option.</param>
        /// <returns>Option's string value.</returns>
        public string GetOptionAsString(string optionName)
        {
            return GetOption(optionName).AsString;
        }

        /// <summary>
        /// Get option's boolean value.
        /// </summary>
        /// <param name="optionName">Name of the option.</param>
        /// <returns>Option's boolean value.</returns>
        public bool GetOptionAsBoolean(string optionName)
        {
            return GetOption(optionName).AsBoolean;
        }

        /// <summary>
        /// Get option's integer value.
        /// </summary>
        /// <param name="optionName">Name of the option.</param>
        /// <returns>Option's integer value.</returns>
        public int GetOptionAsInteger(string optionName)
        {
            return GetOption(optionName).AsInteger;
        }

        /// <summary>
        /// Reset options to their default values.
        /// </summary>
        public void SetDefaults()
        {
            foreach (Option option in this.OptionsList.Values)
            {
                option.Reset();
            }
        }

        /// <summary>
        /// Gets or sets the option group as XML
        /// </summary>
        public string AsXml
        {
            get
            {
                System.Text.StringBuilder xml = new System.Text.StringBuilder("");
                // The group's Name is used as the element name and the runtime type name as id,
                // e.g. <OptionGroup id="ScriptHeader">.
                xml.AppendFormat("\t<{0} id=\"{1}\">\r\n", this.Name, this.GetType().Name);
                foreach (Option option in this.OptionsList.Values)
                {
                    xml.AppendFormat("\t\t{0}\r\n", option.AsXml);
                }
                xml.AppendFormat("\t</{0}>\r\n", this.Name);
                return xml.ToString();
            }
            set
            {
                if(string.IsNullOrEmpty(value))
                {
                    return;
                }

                System.Xml.XmlDocument settingsDoc = new XmlDocument();
                settingsDoc.XmlResolver = null;
                settingsDoc.LoadXml(value);

                // Accepts either this group's own element as root, or a wrapper root whose direct
                // children carry this group's name. Unknown ids are skipped, so old files with
                // extra options still load.
                if (settingsDoc.DocumentElement.Name == this.Name)
                {
                    // This cast assumes every child node is an element; a comment or text node
                    // inside the group would throw InvalidCastException.
                    foreach (XmlElement xmlOption in settingsDoc.DocumentElement.ChildNodes)
                    {
                        if (OptionExists(xmlOption.GetAttribute("id")))
                        {
                            SetOption(xmlOption.GetAttribute("id"), xmlOption.GetAttribute("val"));
                        }
                    }
                }
                else
                {
                    //If Options.xml is produced from standardly serialized ProjectSettings class
                    foreach (XmlElement xmlNode in settingsDoc.DocumentElement.SelectNodes("./" + this.Name))
                    {
                        foreach (XmlElement xmlOption in xmlNode.ChildNodes)
                        {
                            if (OptionExists(xmlOption.GetAttribute("id")))
                            {
                                SetOption(xmlOption.GetAttribute("id"), xmlOption.GetAttribute("val"));
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Subclasses here do not override this, so they all write and read the element name
        /// "OptionGroup" and can match each other's XML.
        /// </summary>
        public virtual string Name
        {
            get { return "OptionGroup"; }
        }
        #endregion
    }
}
