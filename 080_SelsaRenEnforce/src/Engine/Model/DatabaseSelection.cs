using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SelsaRen.Enforce.Engine.Model
{
    /// <summary>
    /// A SQL server name and all of the databases on it that must be rule-scanned.
    /// </summary>
    [Serializable()]
    public sealed class DatabaseSelection
    {
        /// <summary>
        /// CheckedDatabases collection.
        /// </summary>
        StringCollection checkedDatabases;
        /// <summary>
        /// Option to refresh metadata.
        /// </summary>
        bool refreshMetadata;
        /// <summary>
        /// Server name.
        /// </summary>
        string serverName;
        /// <summary>
        /// Option to show system databases.
        /// </summary>
        bool showSystemDatabases = true;

        /// <summary>
        /// Collection of checked databases, for serialization
        /// </summary>
        public StringCollection CheckedDatabases
        {
            get
            {
                // Creating the collection on first read means callers and the XML serializer never
                // get null, even after a null was assigned through the setter.
                if (this.checkedDatabases == null)
                {
                    this.checkedDatabases = new StringCollection();
                }
                return this.checkedDatabases;
            }
            set
            {
                // A null is allowed here; the getter then replaces it with a new empty collection.
                this.checkedDatabases = value;
            }
        }

        /// <summary>
        /// Refresh metadata, for serialization
        /// </summary>
        [XmlAttribute, DefaultValue(false)]
        public bool RefreshMetadata
        {
            // DefaultValue(false) makes XmlSerializer leave out the attribute when false, and a
            // missing attribute reads back as false.
            get
            {
                return this.refreshMetadata;
            }
            set
            {
                this.refreshMetadata = value;
            }
        }

        /// <summary>
        /// ServerName, for serialization
        /// </summary>
        [XmlAttribute]
        public string ServerName
        {
            // A null name is not written as an attribute, so it reads back as null.
            get
            {
                return this.serverName;
            }
            set
            {
                this.serverName = value;
            }
        }

        /// <summary>
        /// ShowSystemDatabases, for serialization
        /// </summary>
        [XmlAttribute, DefaultValue(true)]
        public bool ShowSystemDatabases
        {
            // The field starts as true to match DefaultValue(true); if the two differed, an
            // omitted attribute would read back as the wrong value.
            get
            {
                return this.showSystemDatabases;
            }
            set
            {
                this.showSystemDatabases = value;
            }
        }
    }
}
