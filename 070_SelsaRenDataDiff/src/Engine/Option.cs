/*
 * Holds one named setting as text, together with the default it returns to, and offers boolean,
 * integer, raw and XML views over that single stored string. Every view reads and writes AsString,
 * so a value set through one view is seen by all the others. Init fixes the name and the default
 * and then calls Reset, so a new option starts at its default. The parameterless constructor
 * leaves the name, value and default empty.
 */
using SelsaRen.Common.MsSQL;
using System.Globalization;
using System.Xml.Serialization;

namespace SelsaRen.DataDiff.Engine
{
    /// <summary>
    /// Provide access to xml attributtes Name and Value
    /// </summary>
    public class Option
    {
        #region Data members

        string m_defaultValue = string.Empty;// set by Init(…)

        #endregion

        #region Constructors

        public Option() { }  // needed for xml serialization
        internal Option(string aName, string aDefault)
            {
            Init(aName, aDefault);
            }
            #endregion

        #region Properties

        internal string AsString { get; set; } = string.Empty;
        [XmlAttribute]
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Only the exact text "1" reads as true; "0", "true" and empty text all read as false.
        /// Writing stores "1" or "0".
        /// </summary>
        internal bool AsBoolean
        {
            get
                {
                try
                    {
                    return AsString == "1";
                    }
                catch
                    {
                    return false;
                    }
                }
            set
                {
                AsString = value ? "1" : "0";
                }
        }

        /// <summary>
        /// Parsing uses the invariant culture, and any failure, such as empty text or "12a", yields
        /// 0 rather than an exception.
        /// </summary>
        internal int AsInteger
        {
            get
            {
                try
                    {
                    return int.Parse( AsString, CultureInfo.InvariantCulture );
                    }
                catch
                    {
                    return 0;
                    }
            }
            set { AsString = value.ToString( CultureInfo.InvariantCulture ); }
        }

        internal string AsXml
        {
            // Only the value is XML-encoded; the name is inserted as it is, so names must not hold
            // quotes or markup. Example: name Backup with value a&b gives <Option id="Backup"
            // val="a&amp;b"/>.
            get { return string.Format( CultureInfo.InvariantCulture, @"<Option id=""{0}"" val=""{1}""/>", Name, XmlHelper.XmlEncode( AsString ) ); }
            // Loads the given fragment as a whole document, so it must be well-formed with a
            // single root. The value is taken from its val attribute only when its id equals this
            // option's Name; otherwise the stored text stays as it was. Clearing XmlResolver stops
            // the loader from fetching external resources.
            set
                {
                    System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
                    xDoc.XmlResolver = null;
                    xDoc.LoadXml( value );
                    if( Name == xDoc.DocumentElement.GetAttribute( "id" ) )
                        AsString = xDoc.DocumentElement.GetAttribute( "val" );
                    }
        }

        protected string CurrentValue
        {
            get
            {
                return AsString;
            }
            set
            {
                AsString = value;
            }
        }

        [XmlAttribute]
        public string Value
        {
            get
            {
                return AsString;
            }
            set
            {
                AsString = value;
            }
        }

        #endregion

        #region Methods

        internal void Reset()
        {
            AsString = m_defaultValue;
        }

        private void Init(string aName, string aDefault)
        {
            Name = aName;
            m_defaultValue = aDefault;
            Reset();
        }

        #endregion
    }
}
