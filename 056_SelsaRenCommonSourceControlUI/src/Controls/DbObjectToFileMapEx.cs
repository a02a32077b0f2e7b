/*
 * Wraps one database-object-to-file mapping item so its settings can be shown and edited as flat
 * properties, with readable labels and icons. The constructor keeps the passed item and reads its
 * type once to fetch a small and a large image through GuiHelper. FileName, Extension,
 * WriteToSubFolder, IsIncluded and the Folder setter write straight through to that item, so edits
 * land on the caller's object. Type and Folder turn raw enum-derived text into readable labels
 * from the constants below. Both fall back to the raw value when nothing matches.
 */
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.Helpers;
using System.Drawing;

namespace SelsaRen.Common.SourceControl.UI.Controls
{
    public class DbObjectToFileMapEx
    {
        #region Constants

        /// <summary>
        /// Display labels shared by the Type and Folder getters. A type and a folder holding its
        /// pluralized enum name therefore read the same, e.g. both show "DDL trigger".
        /// </summary>
        private const string APPLICATION_ROLE = "Application role";
        private const string ASYMMETRIC_KEY = "Asymmetric key";
        private const string DATA_TYPE = "Data type";
        private const string DDL_TRIGGER = "DDL trigger";
        private const string EVENT_NOTIFICATION = "Event notification";
        private const string FULLTEXT_CATALOG = "Fulltext catalog";
        private const string FULLTEXT_STOPLIST = "Fulltext stoplist";
        private const string MESSAGE_TYPE = "Message type";
        private const string PARTITION_FUNCTION = "Partition function";
        private const string PARTITION_SCHEME = "Partition scheme";
        private const string REMOTE_SERVICE_BINDING = "Remote service binding";
        private const string SYMMETRIC_KEY = "Symmetric key";
        private const string XML_SCHEMA_COLLECTION = "XML schema collection";
        private const string SEARCH_PROPERTY_LIST = "Search property list";
        private const string EXTERNAL_DATA_SOURCE = "External data source";
        private const string EXTERNAL_FILE_FORMAT = "External file format";

        #endregion

        #region Fields

        /// <summary>
        /// The wrapped item itself, held by reference. The property setters modify it, so anyone
        /// else holding the same item sees the changes.
        /// </summary>
        private readonly DbTypeToFileNameMapItem m_dbObjectFileName;
        /// <summary>
        /// Stored as given and only returned through Version; nothing in this class reads it.
        /// </summary>
        private readonly string m_version;
        /// <summary>
        /// Fetched once from the item's type in the constructor and never refreshed afterwards.
        /// </summary>
        private readonly Image m_largeImage;

        #endregion

        #region Constructors

        /// <summary>
        /// Both images are looked up from the item's Type at construction, so they stay fixed for
        /// the wrapper's life. A null item throws at the first member access below.
        /// </summary>
        public DbObjectToFileMapEx(DbTypeToFileNameMapItem dbObjectFileName, string version)
        {
            m_dbObjectFileName = dbObjectFileName;
            m_dbObjectFileName.Folder = dbObjectFileName.Folder;
            m_version = version;

            Image = GuiHelper.GetImageIndex(dbObjectFileName.Type);
            m_largeImage = GuiHelper.GetLargeImageIndex(dbObjectFileName.Type);
        }

        #endregion

        #region Properties

        public DbTypeToFileNameMapItem DbObjectFileName
        {
            get { return m_dbObjectFileName; }
        }

        /// <summary>
        /// Raw enum value, for code that needs the type itself rather than the label from Type.
        /// </summary>
        public SqlObjClass SqlType
        {
            get { return m_dbObjectFileName.Type; }
        }

        /// <summary>
        /// Gives a readable label for types whose enum name would read badly. For example,
        /// SqlObjClass.FulltextCatalog shows as "Fulltext catalog". Any type not listed falls back to its
        /// enum name through ToString.
        /// </summary>
        public string Type
        {
            get
            {
                switch (m_dbObjectFileName.Type)
                {
                    case SqlObjClass.AppRole:
                        return APPLICATION_ROLE;
                    case SqlObjClass.AsymmetricKey:
                        return ASYMMETRIC_KEY;
                    case SqlObjClass.DataType:
                        return DATA_TYPE;
                    case SqlObjClass.DDLTrigger:
                        return DDL_TRIGGER;
                    case SqlObjClass.EventNotification:
                        return EVENT_NOTIFICATION;
                    case SqlObjClass.FulltextCatalog:
                        return FULLTEXT_CATALOG;
                    case SqlObjClass.FulltextStopList:
                        return FULLTEXT_STOPLIST;
                    case SqlObjClass.MessageType:
                        return MESSAGE_TYPE;
                    case SqlObjClass.PartitionFunction:
                        return PARTITION_FUNCTION;
                    case SqlObjClass.PartitionScheme:
                        return PARTITION_SCHEME;
                    case SqlObjClass.RemoteServiceBinding:
                        return REMOTE_SERVICE_BINDING;
                    case SqlObjClass.SymmetricKey:
                        return SYMMETRIC_KEY;
                    case SqlObjClass.XmlSchemaCollection:
                        return XML_SCHEMA_COLLECTION;
                    case SqlObjClass.SearchPropertyList:
                        return SEARCH_PROPERTY_LIST;
                    case SqlObjClass.ExternalDataSource:
                        return EXTERNAL_DATA_SOURCE;
                    case SqlObjClass.ExternalFileFormat:
                        return EXTERNAL_FILE_FORMAT;
                    default:
                        // Unlisted values show their enum name as is. A new SqlObjClass member
                        // needs a case here only if that name reads badly.
                        return m_dbObjectFileName.Type.ToString();
                }                
            }
        }

        /// <summary>
        /// The getter returns a label but the setter stores a raw folder name. Setting a value and
        /// reading it back can therefore return different text.
        /// </summary>
        public string Folder
        {
            get
            {
                // Each test compares the stored folder with the enum name passed through ToPlural,
                // and on a match returns the singular label. For example, a folder equal to
                // SqlObjClass.PartitionScheme.ToString().ToPlural() reads as "Partition scheme".
                // The comparison uses string ==, so it is exact and case-sensitive.
                if (                        m_dbObjectFileName.Folder == SqlObjClass.AppRole.ToString().ToPlural())
                    return APPLICATION_ROLE; 
                if (m_dbObjectFileName.Folder == SqlObjClass.AsymmetricKey.ToString().ToPlural())
                    return ASYMMETRIC_KEY;
                if (m_dbObjectFileName.Folder == SqlObjClass.DataType.ToString().ToPlural())
                    return DATA_TYPE;
                if (m_dbObjectFileName.Folder == SqlObjClass.DDLTrigger.ToString().ToPlural())
                    return DDL_TRIGGER;
                if (m_dbObjectFileName.Folder == SqlObjClass.EventNotification.ToString().ToPlural())
                    return EVENT_NOTIFICATION;
                if (m_dbObjectFileName.Folder == SqlObjClass.FulltextCatalog.ToString().ToPlural())
                    return FULLTEXT_CATALOG;
                if (m_dbObjectFileName.Folder == SqlObjClass.FulltextStopList.ToString().ToPlural())
                    return FULLTEXT_STOPLIST;
                if (m_dbObjectFileName.Folder == SqlObjClass.MessageType.ToString().ToPlural())
                    return MESSAGE_TYPE;
                if (m_dbObjectFileName.Folder == SqlObjClass.PartitionFunction.ToString().ToPlural())
                    return PARTITION_FUNCTION;
                if (m_dbObjectFileName.Folder == SqlObjClass.PartitionScheme.ToString().ToPlural())
                    return PARTITION_SCHEME;
                if (m_dbObjectFileName.Folder == SqlObjClass.RemoteServiceBinding.ToString().ToPlural())
                    return REMOTE_SERVICE_BINDING;
                if (m_dbObjectFileName.Folder == SqlObjClass.SymmetricKey.ToString().ToPlural())
                    return SYMMETRIC_KEY;
                if (m_dbObjectFileName.Folder == SqlObjClass.XmlSchemaCollection.ToString().ToPlural())
                    return XML_SCHEMA_COLLECTION;
                if (m_dbObjectFileName.Folder == SqlObjClass.SearchPropertyList.ToString().ToPlural())
                    return SEARCH_PROPERTY_LIST;
                if (m_dbObjectFileName.Folder == SqlObjClass.ExternalDataSource.ToString().ToPlural())
                    return EXTERNAL_DATA_SOURCE;
                if (m_dbObjectFileName.Folder == SqlObjClass.ExternalFileFormat.ToString().ToPlural())
                    return EXTERNAL_FILE_FORMAT;
                // A folder that matches no pluralized name, such as a custom one, is shown
                // unchanged.
                return m_dbObjectFileName.Folder;
            }
            set
            {
                // Stores the text exactly as given; nothing maps a label back to its pluralized
                // name.
                m_dbObjectFileName.Folder = value;
            }
        }

        /// <summary>
        /// Pass-through to the wrapped item, like Extension, WriteToSubFolder and IsIncluded below.
        /// </summary>
        public string FileName
        {
            get { return m_dbObjectFileName.FileName; }
            set { m_dbObjectFileName.FileName = value; }
        }

        public string Extension
        {
            get { return m_dbObjectFileName.Extension; }
            set { m_dbObjectFileName.Extension = value; }
        }

        public bool WriteToSubFolder
        {
            get { return m_dbObjectFileName.WriteToSubfolder; }
            set { m_dbObjectFileName.WriteToSubfolder = value; }
        }

        public bool IsIncluded
        {
            get { return m_dbObjectFileName.IsIncluded; }
            set { m_dbObjectFileName.IsIncluded = value; }
        }

        /// <summary>
        /// Assigned only in the constructor, through the private setter.
        /// </summary>
        public Image Image
        {
            get; private set;
        }

        public string Version
        {
            get { return m_version; }
        }

        /// <summary>
        /// Companion to Image, taken from GuiHelper.GetLargeImageIndex for the same type.
        /// </summary>
        public Image LargeImage
        {
            get { return m_largeImage; }
        }

        #endregion
    }
}
