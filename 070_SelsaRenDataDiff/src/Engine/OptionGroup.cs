/*
 * Keeps a named set of options in a table keyed by option name, with typed get and set by name,
 * reset to defaults, and conversion to and from an XML fragment. Subclasses fill the table in
 * their constructors through the Create methods. Every typed get and set goes through GetOption,
 * which throws ApplicationException for an unknown name. The XML form writes one element per
 * option under an element named after Name, and reading it back changes only options already in
 * the table.
 */
using System.Collections;
using System.Text;
using System.Xml;
using SelsaRen.DataDiff.Common;

namespace SelsaRen.DataDiff.Engine
{
    public class OptionGroup
    {
        #region Fields

        /// <summary>
        /// Hashtable compares string keys case-sensitively, and its enumeration order is not
        /// insertion order, so the options in AsXml come out in no fixed order.
        /// </summary>
        private Hashtable m_optionsList = new Hashtable();

        #endregion

        #region Properties

        public string AsXml
            {
            get
                {
                StringBuilder sbRet = new StringBuilder();
                // The element is named after Name while its id attribute holds the runtime type
                // name. For a group that keeps the default Name, this writes a tab, then
                // <OptionGroup id="OptionsCommonGeneral">, then CRLF.
                sbRet.AppendFormat( "\t<{0} id=\"{1}\">" + "\r\n", Name, GetType().Name);
                foreach( Option op in m_optionsList.Values )
                    sbRet.AppendFormat( "\t\t{0}" + "\r\n", op.AsXml );
                sbRet.AppendFormat( "\t</{0}>" + "\r\n", Name );
                return sbRet.ToString();
                }
            set
                {
                if( !StrUtilsEx.HasLength( value ) ) return;
                System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.LoadXml( value );
                // When the text's root is this group's own element, its children are read
                // directly. Otherwise, as with the <Options> wrapper, each direct child of the
                // root named Name is searched, so several matching elements are all applied in
                // document order and later ones win. Children whose id is not in this group are
                // skipped.
                if( xDoc.DocumentElement.Name == Name )
                    {
                    // Deserialize from root element
                    foreach( XmlElement el in xDoc.DocumentElement.ChildNodes )
                        if( OptionExists( el.GetAttribute( "id" ) ) )
                            SetOption( el.GetAttribute( "id" ), el.GetAttribute( "val" ) );
                    }
                else
                    {
                    // Deserialize from subnode
                    XmlNodeList nodeList = xDoc.DocumentElement.SelectNodes( "./" + Name );
                    foreach( XmlElement elChildContainer in nodeList )
                        foreach( XmlElement el in elChildContainer.ChildNodes )
                            if( OptionExists( el.GetAttribute( "id" ) ) )
                                SetOption( el.GetAttribute( "id" ), el.GetAttribute( "val" ) );
                    }
                }
            }

        public virtual string Name => "OptionGroup";
        #endregion

        #region Public API

        internal void Clear()
        {
            m_optionsList.Clear();
        }

        // Options management
        internal void CreateBooleanOption(string name, bool defaultValue)
        {
            // Hashtable.Add throws ArgumentException when the name already exists, so each option
            // name can be created only once per group; the same holds for the other Create
            // methods.
            m_optionsList.Add(name, new BooleanOption(name, defaultValue));
        }

        internal void CreateIntegerOption(string name, int defaultValue)
        {
            m_optionsList.Add(name, new IntegerOption(name, defaultValue));
        }

        internal void CreateStringOption(string name, string defaultValue)
        {
            m_optionsList.Add(name, new Option(name, defaultValue));
        }

        internal Option GetOption(string optionName)
        {
            if (!OptionExists(optionName))
                throw new System.ApplicationException("The option '" + optionName + "' does not exist");

            return ((Option)m_optionsList[optionName]);
        }

        internal bool GetOptionAsBoolean(string optionName)
        {
            return GetOption(optionName).AsBoolean;
        }

        internal int GetOptionAsInteger(string optionName)
        {
            return GetOption(optionName).AsInteger;
        }

        internal string GetOptionAsString(string optionName)
        {
            return GetOption(optionName).AsString;
        }

        internal bool OptionExists(string optionName)
        {
            return m_optionsList.ContainsKey(optionName);
        }

        internal void SetDefaults()
        {
            foreach (Option o in m_optionsList.Values)
                o.Reset();
        }

        internal void SetOption(string optionName, string optval)
        {
            GetOption(optionName).AsString = optval;
        }

        internal void SetOption(string optionName, bool optval)
        {
            GetOption(optionName).AsBoolean = optval;
        }

        internal void SetOption(string optionName, int optval)
        {
            GetOption(optionName).AsInteger = optval;
        }

        #endregion
    }
}
