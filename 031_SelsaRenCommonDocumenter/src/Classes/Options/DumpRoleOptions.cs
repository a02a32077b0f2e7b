using System;
using System.Collections;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Documenter.Classes;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    /// <summary>
    /// Role dump options.
    /// Provides export and import methods for the given options.
    /// </summary>
    [Serializable, XmlRoot("RoleOptions")]
    public class DumpRoleOptions : PropertyChangedBase, IBaseOperations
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
            get { return (Options & RoleOptionTypes.DbPermissions) != 0; }
            // Setting changes only the DbPermissions bit and leaves the other role flags as they
            // were.
            set
            {
                if (value)
                    Options |= RoleOptionTypes.DbPermissions;
                else
                    Options &= ~RoleOptionTypes.DbPermissions;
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
            get { return (Options & RoleOptionTypes.ExtendedProperties) != 0; }
            set
            {
                if (value)
                    Options |= RoleOptionTypes.ExtendedProperties;
                else
                    Options &= ~RoleOptionTypes.ExtendedProperties;
                OnPropertyChanged(this, "ExtendedProperties");
            }
        }

        /// <summary>
        /// This role property option is stored as an attribute.
        /// Property "Options" perform the binary bitwise (OR) operation with the given enums. Before dump events are executed
        /// the property will be fully populated with the specific dump selections. 
        /// </summary>
        [XmlAttribute("RoleOptionTypes")]
        public RoleOptionTypes Options { get; set; }

        /// <summary>
        /// .Net framework does not support multiple enum binary operations.
        /// This custom property performs the binary bitwise (AND) operation with the given enums. 
        /// </summary>
        [XmlIgnore]
        public bool Permissions
        {
            get { return (Options & RoleOptionTypes.Permissions) != 0; }
            set
            {
                if (value)
                    Options |= RoleOptionTypes.Permissions;
                else
                    Options &= ~RoleOptionTypes.Permissions;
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
            get { return (Options & RoleOptionTypes.Properties) != 0; }
            set
            {
                if (value)
                    Options |= RoleOptionTypes.Properties;
                else
                    Options &= ~RoleOptionTypes.Properties;
                OnPropertyChanged(this, "Properties");
            }
        }

        /// <summary>
        /// .Net framework does not support multiple enum binary operations.
        /// This custom property performs the binary bitwise (AND) operation with the given enums. 
        /// </summary>
        [XmlIgnore]
        public bool Users
        {
            // True when the Users bit is set in Options.
            get { return (Options & RoleOptionTypes.Users) != 0; }
            set
            {
                if (value)
                    Options |= RoleOptionTypes.Users;
                else
                    Options &= ~RoleOptionTypes.Users;
                OnPropertyChanged(this, "Users");
            }
        }

        #endregion

        /// <summary>
        /// <see cref="IBaseOperations.ExportToXml"/>
        /// </summary>
        public void ExportToXml(StringBuilder xml)
        {
            // Empty delimiter, so the option elements are written back to back.
            string szXmlDelimiter = String.Empty;

            // Opens the section with id "Role". The extra space before ">" does not change how the
            // XML parses.
            xml.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, "<Options id=\"{0}\"  >", StrUtils.XmlEncode("Role")));
            xml.Append(szXmlDelimiter);

            // Each flag is written as "0" or "1" through Convert.ToInt16.
            xml.Append(DocCommon.FormatXmlOption("RoleProperties", Convert.ToInt16(Properties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(szXmlDelimiter);

            xml.Append(DocCommon.FormatXmlOption("RolePermissions", Convert.ToInt16(Permissions, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(szXmlDelimiter);

            // The XML id is "RoleDBPermissions" with uppercase DB, matching the case label in
            // ImportFromXml.
            xml.Append(DocCommon.FormatXmlOption("RoleDBPermissions", Convert.ToInt16(DbPermissions, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(szXmlDelimiter);

            xml.Append(DocCommon.FormatXmlOption("RoleUsers", Convert.ToInt16(Users, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xml.Append(szXmlDelimiter);

            xml.Append(DocCommon.FormatXmlOption("RoleExtendedProperties", Convert.ToInt16(ExtendedProperties, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));

            // Closes the element opened above.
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
                    case "RoleProperties":
                        // A non-numeric val throws FormatException. Any nonzero number means true,
                        // and only "0" means false.
                        Properties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "RolePermissions":
                        Permissions = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "RoleDBPermissions":
                        DbPermissions = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "RoleUsers":
                        Users = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "RoleExtendedProperties":
                        ExtendedProperties = Convert.ToBoolean(short.Parse(val.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}
