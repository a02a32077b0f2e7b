/*
 * Wraps an SMO filegroup in the same two ways as the data file wrapper: each getter reads a
 * snapshot value through XmlSerializationHelper once FromXml has supplied a reader, and otherwise
 * reads the live SMO filegroup. Its Files property holds the group's data files as a
 * DataFileCollection. In ToXml the group's element is followed by its Urn, its data files and its
 * Properties, all keyed by UniqId, with the data files left out when the options say to ignore
 * them. InternalLoad fills the cache for every attribute and child collection on first use, or
 * immediately under ForceLoad.
 */
using SelsaRen.Common.ServerManager;
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Represents the definition of FileGroup
    /// </summary>
    public class FileGroup
        : SqlNamedObject<Microsoft.SqlServer.Management.Smo.FileGroup>, ISqlObject
    {

#region Constructors

        /// <summary>
        /// Create an instance of FileGroup
        /// </summary>
        /// <param name="OriginalObject">Original original object</param>
        internal FileGroup( Microsoft.SqlServer.Management.Smo.FileGroup OriginalObject
            , SqlObjectBase Parent ) : base( OriginalObject, Parent ) { }

        /// <summary>
        /// Create instance of FileGroup
        /// </summary>
        public FileGroup() { }

#endregion

#region Properties

        /// <summary>
        /// FileGroupType
        /// </summary>
        public FileGroupType FileGroupType
        {
            get
            {
                // Same pattern as the data file properties: InternalLoad returns false only when
                // there is no reader, and the value then comes from the wrapped SMO filegroup.
                if ( InternalLoad( m_reader, SnapOptions.OptionsTemplateLazyLoad ) )
                    return XmlSerializationHelper.GetPropertyCached<FileGroupType>( m_reader, this,
                        SnapOptions.OptionsTemplateLazyLoad, "FileGroupType", true );
                else
                    return GetProperty( ormt => ormt.FileGroupType );
            }
        }
        /// <summary>
        /// Files
        /// </summary>
        public DataFileCollection Files
        {
            get
            {
                // In snapshot mode the collection is the cached object read under "Files". In live
                // mode a new DataFileCollection is built around the SMO file collection on every
                // access, with this group as parent, so two reads do not return the same instance.
                if ( InternalLoad( m_reader, SnapOptions.OptionsTemplateLazyLoad ) )
                    return XmlSerializationHelper.GetPropertyObjectCached<DataFileCollection>( m_reader, this,
                        SnapOptions.OptionsTemplateLazyLoad, "Files" );
                else
                    return new DataFileCollection( GetProperty( ormt => ormt.Files ), this );
            }
        }
        /// <summary>
        /// ID
        /// </summary>
        public int ID
        {
            get
            {
                if ( InternalLoad( m_reader, SnapOptions.OptionsTemplateLazyLoad ) )
                    return XmlSerializationHelper.GetPropertyCached<int>( m_reader, this,
                        SnapOptions.OptionsTemplateLazyLoad, "ID", true );
                else
                    return GetProperty( ormt => ormt.ID );
            }
        }
        /// <summary>
        /// IsDefault
        /// </summary>
        public bool IsDefault
        {
            get
            {
                if ( InternalLoad( m_reader, SnapOptions.OptionsTemplateLazyLoad ) )
                    return XmlSerializationHelper.GetPropertyCached<bool>( m_reader, this,
                        SnapOptions.OptionsTemplateLazyLoad, "IsDefault", true );
                else
                    return GetProperty( ormt => ormt.IsDefault );
            }
        }
        /// <summary>
        /// IsFileStream
        /// </summary>
        public bool IsFileStream
        {
            get
            {
                if ( InternalLoad( m_reader, SnapOptions.OptionsTemplateLazyLoad ) )
                    return XmlSerializationHelper.GetPropertyCached<bool>( m_reader, this,
                        SnapOptions.OptionsTemplateLazyLoad, "IsFileStream", true );
                else
                    return GetProperty( ormt => ormt.IsFileStream );
            }
        }
        /// <summary>
        /// ReadOnly
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                if ( InternalLoad( m_reader, SnapOptions.OptionsTemplateLazyLoad ) )
                    return XmlSerializationHelper.GetPropertyCached<bool>( m_reader, this,
                        SnapOptions.OptionsTemplateLazyLoad, "ReadOnly", true );
                else
                    return GetProperty( ormt => ormt.ReadOnly );
            }
        }
        /// <summary>
        /// Size
        /// </summary>
        public double Size
        {
            get
            {
                if ( InternalLoad( m_reader, SnapOptions.OptionsTemplateLazyLoad ) )
                    return XmlSerializationHelper.GetPropertyCached<double>( m_reader, this,
                        SnapOptions.OptionsTemplateLazyLoad, "Size", true );
                else
                    return GetProperty( ormt => ormt.Size );
            }
        }
        /// <summary>
        /// Name
        /// </summary>
        public override string Name
        {
            get
            {
                // Name overrides the base member; both ToString and the Name attribute written by
                // ToXml go through it.
                if ( InternalLoad( m_reader, SnapOptions.OptionsTemplateLazyLoad ) )
                    return XmlSerializationHelper.GetPropertyCached<string>( m_reader, this,
                        SnapOptions.OptionsTemplateLazyLoad, "Name", true );
                else
                    return GetProperty( ormt => ormt.Name );
            }
        }

#endregion

#region Methods

        /// <summary>
        /// FromXml
        /// </summary>
        /// <param name="reader">reader</param>
        /// <param name="options">options</param>
        /// <param name="parentId">parentId</param>
        public override void FromXml( SnapReader reader, SnapOptions options, int parentId )
        {
            // Storing the reader switches every getter to the snapshot path. The filegroup's data
            // files are reached later through Files and are not read here.
            m_reader = reader;
            this.m_parentId = parentId;
            // Without ForceLoad, loading waits for the first property read, which uses the
            // lazy-load template options rather than these.
            if ( options.ForceLoad ) InternalLoad( m_reader, options );
        }

        /// <summary>
        /// ToString
        /// </summary>
        /// <returns>returns the name</returns>
        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// ToXml
        /// </summary>
        /// <param name="w">XmlWriter</param>
        /// <param name="parentId">parentId</param>
        /// <param name="options">options</param>
        public override void ToXml( System.Xml.XmlWriter w, int parentId, SnapOptions options )
        {
            // The attributes below are written while the start element is open, with the same
            // names that InternalLoad reads.
            this.WriteStartElement( w, parentId );

            XmlSerializationHelper.WriteAttributeString( w, "FileGroupType",
                GetValueSafe( () => this.FileGroupType ) );

            XmlSerializationHelper.WriteAttributeString( w, "ID",
                GetValueSafe( () => this.ID ) );

            XmlSerializationHelper.WriteAttributeString( w, "IsDefault",
                GetValueSafe( () => this.IsDefault ) );

            XmlSerializationHelper.WriteAttributeString( w, "IsFileStream",
                GetValueSafe( () => this.IsFileStream ) );

            XmlSerializationHelper.WriteAttributeString( w, "ReadOnly",
                GetValueSafe( () => this.ReadOnly ) );

            XmlSerializationHelper.WriteAttributeString( w, "Size",
                GetValueSafe( () => this.Size ) );

            XmlSerializationHelper.WriteAttributeString( w, "Name",
                GetValueSafe( () => this.Name ) );

            // State and UserData come from the base type and are not declared in this class.
            XmlSerializationHelper.WriteAttributeString( w, "State",
                GetValueSafe( () => this.State ) );

            XmlSerializationHelper.WriteAttributeString( w, "UserData",
                GetValueSafe( () => this.UserData ) );
            this.WriteEndElement( w );

            // Child objects are written after the element closes, each with UniqId as its parent
            // id: Urn first, then the data files, then Properties.
            Urn?.ToXml( w,
                UniqId,
                options );

            // Data files are skipped when the options mark SnapObjectType.DATAFILE as ignored.
            // When they are written, reading Files runs the one-time load in snapshot mode, or
            // builds a fresh wrapper over the SMO files in live mode.
            if ( !options.IgnoreObjectType[SnapObjectType.DATAFILE] )
                Files?.ToXml( w,
                    UniqId,
                    options );

            Properties?.ToXml( w,
                UniqId,
                options );
        }

        /// <summary>
        /// Internal load method
        /// </summary>
        /// <param name="reader">SnapReader reader</param>
        /// <param name="options">SnapOptions options</param>
        protected override bool InternalLoad( SnapReader reader, SnapOptions options )
        {
            // With no reader there is no snapshot, and the false result sends the getters to the
            // SMO filegroup.
            if ( reader == null ) return false;
            if ( !m_loaded )
            {
                // The flag is set before the reads, so the block runs once and a re-entrant call
                // skips it.
                m_loaded = true;

                // UniqId is the only result kept in a member, and it is read with false as the
                // last argument while every other read passes true. ToXml later uses it as the
                // parent id for the child objects.
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>( reader, this,
                    options, "UniqId", false );

                XmlSerializationHelper.GetPropertyCached<FileGroupType>( reader, this,
                    options, "FileGroupType", true );

                XmlSerializationHelper.GetPropertyCached<int>( reader, this,
                    options, "ID", true );

                XmlSerializationHelper.GetPropertyCached<bool>( reader, this,
                    options, "IsDefault", true );

                XmlSerializationHelper.GetPropertyCached<bool>( reader, this,
                    options, "IsFileStream", true );

                XmlSerializationHelper.GetPropertyCached<bool>( reader, this,
                    options, "ReadOnly", true );

                XmlSerializationHelper.GetPropertyCached<double>( reader, this,
                    options, "Size", true );

                XmlSerializationHelper.GetPropertyCached<string>( reader, this,
                    options, "Name", true );

                XmlSerializationHelper.GetPropertyCached<SQLState>( reader, this,
                    options, "State", true );

                XmlSerializationHelper.GetPropertyCached<object>( reader, this,
                    options, "UserData", true );

                XmlSerializationHelper.GetPropertyObjectCached<Urn>( reader, this,
                    options, "Urn" );

                // The Files read supplies a factory that builds a DataFileCollection with a null
                // source and this group as parent. It is the snapshot counterpart to the Files
                // getter's live path, which passes the SMO files instead.
                XmlSerializationHelper.GetPropertyObjectCached<DataFileCollection>( reader, this,
                    options, "Files", () => new DataFileCollection( null, this ) );

                // Properties gets a SqlPropertyCollection factory with this group as its owner, as
                // in the data file wrapper.
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>( reader, this,
                    options, "Properties", () => new SqlPropertyCollection( this, null ) );
            }

            // Every later call also returns true while the reader is non-null, so the getters stay
            // on the snapshot path.
            return true;
        }

#endregion
    }
}
