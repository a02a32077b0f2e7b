using System;
using System.Collections;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    /// <summary>
    /// User dump options.
    /// Provides export and import methods for the given options.
    /// </summary>
    [Serializable, XmlRoot("UserOptions")]
    public class DumpUserOptions : PropertyChangedBase, IBaseOperations
    {
        #region Custom properties

        /// <summary>
        /// .Net framework does not support multiple enum binary operations.
        /// This custom property performs the binary bitwise (AND) operation with the given enums. 
        /// </summary>
        [XmlIgnore]
        public bool DbPermissions
        {
            // True when the DbPermissions bit is set, independent of the Permissions bit.
            get { return (Options & UserOptionTypes.DbPermissions) != 0; }
            // Setting changes only the DbPermissions bit and leaves the other user flags as they
            // were.
            set
            {
                if (value)
                    Options |= UserOptionTypes.DbPermissions;
                else
                    Options &= ~UserOptionTypes.DbPermissions;
                // Raised on every assignment, even when the bit did not change.
                OnPropertyChanged(this, "DbPermissions");
            }
        }

        /// <summary>
        /// .Net framework does not support multiple enum binary operations.
        /// This custom property performs the binary bitwise (AND) operation with the given enums. 
        /// </summary>
        [XmlIgnore]
        public bool ExtendedProperties
        {
            get { return (Options & UserOptionTypes.ExtendedProperties) != 0; }
            set
            {
                if (value)
                    Options |= UserOptionTypes.ExtendedProperties;
                else
                    Options &= ~UserOptionTypes.ExtendedProperties;
                OnPropertyChanged(this, "ExtendedProperties");
            }
        }

        /// <summary>
        /// .Net framework does not support multiple enum binary operations.
        /// This custom property performs the binary bitwise (AND) operation with the given enums. 
        /// </summary>
        [XmlIgnore]
        public bool Objects
        {
            // True when the Objects bit is set in Options.
            get { return (Options & UserOptionTypes.Objects) != 0; }
            set
            {
                if (value)
                    Options |= UserOptionTypes.Objects;
                else
                    Options &= ~UserOptionTypes.Objects;
                OnPropertyChanged(this, "Objects");
            }
        }

        /// <summary>
        /// This user property option is stored as an attribute.
        /// Property "Options" perform the binary bitwise (OR) operation with the given enums. Before dump events are executed
        /// the property will be fully populated with the specific dump selections. 
        /// </summary>
        [XmlAttribute("UserOptionTypes")]
        public UserOptionTypes Options { get; set; }

        /// <summary>
        /// .Net framework does not support multiple enum binary operations.
        /// This custom property performs the binary bitwise (AND) operation with the given enums. 
        /// </summary>
        [XmlIgnore]
        public bool Permissions
        {
            get { return (Options & UserOptionTypes.Permissions) != 0; }
            set
            {
                if (value)
                    Options |= UserOptionTypes.Permissions;
                else
                    Options &= ~UserOptionTypes.Permissions;
                OnPropertyChanged(this, "Permissions");
            }
        }

        /// <summary>
        /// .Net framework does not support multiple enum binary operations.
        /// This custom property performs the binary bitwise (AND) operation with the given enums. 
        /// </summary>
        [XmlIgnore]
        public bool Properties
        {
            get { return (Options & UserOptionTypes.Properties) != 0; }
            set
            {
                if (value)
                    Options |= UserOptionTypes.Properties;
                else
                    Options &= ~UserOptionTypes.Properties;
                OnPropertyChanged(this, "Properties");
            }
        }

        /// <summary>
        /// .Net framework does not support multiple enum binary operations.
        /// This custom property performs the binary bitwise (AND) operation with the given enums. 
        /// </summary>
        [XmlIgnore]
        public bool Roles
        {
            // True when the Roles bit is set in Options.
            get { return (Options & UserOptionTypes.Roles) != 0; }
            set
            {
                if (value)
                    Options |= UserOptionTypes.Roles;
                else
                    Options &= ~UserOptionTypes.Roles;
                OnPropertyChanged(this, "Roles");
            }
        }

        #endregion

        /// <summary>
        /// <see cref="IBaseOperations.ExportToXml"/>
        /// </summary>
        public void ExportToXml(StringBuilder xml)
        {
            // Empty delimiter, so the option elements are appended with no separators.
            string szXmlDelimiter = String.Empty;

            // Opens the section with id "User". ImportFromXml receives this element and reads its
            // child Option elements.
            xml.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("User")));
            xml.Append(szXmlDelimiter);

            // Each flag is written as "0" or "1" through Convert.ToInt16.
            xml.Append(DocCommon.FormatXmlOption("UserProperties", Convert.ToInt16(Properties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(szXmlDelimiter);

            xml.Append(DocCommon.FormatXmlOption("UserObjects", Convert.ToInt16(Objects, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(szXmlDelimiter);

            xml.Append(DocCommon.FormatXmlOption("UserPermissions", Convert.ToInt16(Permissions, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(szXmlDelimiter);

            // The XML id is spelled "UserDBPermissions" with uppercase DB. ImportFromXml must
            // match this spelling exactly.
            xml.Append(DocCommon.FormatXmlOption("UserDBPermissions", Convert.ToInt16(DbPermissions, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(szXmlDelimiter);

            xml.Append(DocCommon.FormatXmlOption("UserRoles", Convert.ToInt16(Roles, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(szXmlDelimiter);

            xml.Append(DocCommon.FormatXmlOption("UserExtendedProperties", Convert.ToInt16(ExtendedProperties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));

            // Closes the element opened above. No nested sections are written for users.
            xml.Append("</Options>");
        }
        
        /// <summary>
        /// <see cref="IBaseOperations.ImportFromXml"/>
        /// </summary>
        public void ImportFromXml(XmlNode node)
        {
            // Only direct Option children are read. Flags with no matching element keep their
            // current values.
            IEnumerator enumerator = node.SelectNodes("Option").GetEnumerator();
            while (enumerator.MoveNext())
            {
                XmlNode nd = (enumerator.Current as XmlNode);

                // A child Option without an id attribute throws NullReferenceException when
                // id.Value is read.
                XmlAttribute id = nd.Attributes["id"];
                XmlAttribute val = nd.Attributes["val"];
                // Unknown ids are ignored. If an id repeats, the later value wins.
                switch (id.Value)
                {
                    case "UserProperties":
                        // A missing val throws NullReferenceException, and a non-numeric val
                        // throws FormatException. Any nonzero number means true.
                        Properties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "UserObjects":
                        Objects = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "UserPermissions":
                        Permissions = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "UserDBPermissions":
                        // The uppercase "DB" in the id matches what ExportToXml writes.
                        DbPermissions = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "UserRoles":
                        Roles = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "UserExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}
