/*
 * Wraps a SQL Server SMO data file so that its properties can be read either from the live SMO
 * object or from a saved XML snapshot. Each property getter first calls InternalLoad with the
 * snapshot reader. When FromXml has supplied a reader, the value comes from
 * XmlSerializationHelper's cached lookup; otherwise it is read from the wrapped SMO object through
 * GetProperty. InternalLoad reads every attribute once, either on the first property access or
 * straight away when FromXml is given ForceLoad. ToXml writes the same attribute names back out,
 * then the Urn and Properties objects keyed by this object's UniqId.
 */
using SelsaRen.Common.ServerManager;
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Represents the definition of DataFile
    /// </summary>
    public class DataFile
        : SqlNamedObject<Microsoft.SqlServer.Management.Smo.DataFile>, ISqlObject
    {

#region Constructors

        /// <summary>
        /// Create an instance of DataFile
        /// </summary>
        /// <param name="OriginalObject">Original original object</param>
        internal DataFile( Microsoft.SqlServer.Management.Smo.DataFile OriginalObject
            , SqlObjectBase Parent ) : base( OriginalObject, Parent ) { }

        /// <summary>
        /// Create instance of DataFile
        /// </summary>
        public DataFile() { }

#endregion

#region Properties

        /// <summary>
        /// AvailableSpace
        /// </summary>
        public double AvailableSpace
        {
            get
            {
                // Every property below follows this pattern. InternalLoad returns false only when
                // m_reader is null, which means the object was built around a live SMO data file,
                // so the value is read from it. When a reader is present, the first call runs the
                // one-time load and the value is then taken through GetPropertyCached under the
                // key "AvailableSpace".
                if ( InternalLoad( m_reader, SnapOptions.OptionsTemplateLazyLoad ) )
                    return XmlSerializationHelper.GetPropertyCached<double>( m_reader, this,
                        SnapOptions.OptionsTemplateLazyLoad, "AvailableSpace", true );
                else
                    return GetProperty( ormt => ormt.AvailableSpace );
            }
        }
        /// <summary>
        /// BytesReadFromDisk
        /// </summary>
        public long BytesReadFromDisk
        {
            get
            {
                // The getters pass the lazy-load template options rather than the options given to
                // FromXml. When loading is triggered by a property read, it runs with those
                // template settings.
                if ( InternalLoad( m_reader, SnapOptions.OptionsTemplateLazyLoad ) )
                    return XmlSerializationHelper.GetPropertyCached<long>( m_reader, this,
                        SnapOptions.OptionsTemplateLazyLoad, "BytesReadFromDisk", true );
                else
                    return GetProperty( ormt => ormt.BytesReadFromDisk );
            }
        }
        /// <summary>
        /// BytesWrittenToDisk
        /// </summary>
        public long BytesWrittenToDisk
        {
            get
            {
                if ( InternalLoad( m_reader, SnapOptions.OptionsTemplateLazyLoad ) )
                    return XmlSerializationHelper.GetPropertyCached<long>( m_reader, this,
                        SnapOptions.OptionsTemplateLazyLoad, "BytesWrittenToDisk", true );
                else
                    return GetProperty( ormt => ormt.BytesWrittenToDisk );
            }
        }
        /// <summary>
        /// FileName
        /// </summary>
        public string FileName
        {
            get
            {
                // The snapshot value is looked up by the literal "FileName", the same name that
                // ToXml writes and InternalLoad reads. Renaming a property means changing all
                // three places together.
                if ( InternalLoad( m_reader, SnapOptions.OptionsTemplateLazyLoad ) )
                    return XmlSerializationHelper.GetPropertyCached<string>( m_reader, this,
                        SnapOptions.OptionsTemplateLazyLoad, "FileName", true );
                else
                    return GetProperty( ormt => ormt.FileName );
            }
        }
        /// <summary>
        /// Growth
        /// </summary>
        public double Growth
        {
            get
            {
                if ( InternalLoad( m_reader, SnapOptions.OptionsTemplateLazyLoad ) )
                    return XmlSerializationHelper.GetPropertyCached<double>( m_reader, this,
                        SnapOptions.OptionsTemplateLazyLoad, "Growth", true );
                else
                    return GetProperty( ormt => ormt.Growth );
            }
        }
        /// <summary>
        /// GrowthType
        /// </summary>
        public FileGrowthType GrowthType
        {
            get
            {
                // Both paths yield a FileGrowthType: the cached read is typed as one, and the live
                // SMO value is cast explicitly.
                if ( InternalLoad( m_reader, SnapOptions.OptionsTemplateLazyLoad ) )
                    return XmlSerializationHelper.GetPropertyCached<FileGrowthType>( m_reader, this,
                        SnapOptions.OptionsTemplateLazyLoad, "GrowthType", true );
                else
                    return (FileGrowthType)GetProperty( ormt => ormt.GrowthType );
            }
        }
        /// <summary>
        /// ID
        /// </summary>
        public int ID
        {
            get
            {
                // ID is the value reported for the data file itself. It is separate from UniqId,
                // which InternalLoad reads from the snapshot and ToXml uses as the parent id of
                // the child objects.
                if ( InternalLoad( m_reader, SnapOptions.OptionsTemplateLazyLoad ) )
                    return XmlSerializationHelper.GetPropertyCached<int>( m_reader, this,
                        SnapOptions.OptionsTemplateLazyLoad, "ID", true );
                else
                    return GetProperty( ormt => ormt.ID );
            }
        }
        /// <summary>
        /// IsOffline
        /// </summary>
        public bool IsOffline
        {
            get
            {
                if ( InternalLoad( m_reader, SnapOptions.OptionsTemplateLazyLoad ) )
                    return XmlSerializationHelper.GetPropertyCached<bool>( m_reader, this,
                        SnapOptions.OptionsTemplateLazyLoad, "IsOffline", true );
                else
                    return GetProperty( ormt => ormt.IsOffline );
            }
        }
        /// <summary>
        /// IsPrimaryFile
        /// </summary>
        public bool IsPrimaryFile
        {
            get
            {
                if ( InternalLoad( m_reader, SnapOptions.OptionsTemplateLazyLoad ) )
                    return XmlSerializationHelper.GetPropertyCached<bool>( m_reader, this,
                        SnapOptions.OptionsTemplateLazyLoad, "IsPrimaryFile", true );
                else
                    return GetProperty( ormt => ormt.IsPrimaryFile );
            }
        }
        /// <summary>
        /// IsReadOnly
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                if ( InternalLoad( m_reader, SnapOptions.OptionsTemplateLazyLoad ) )
                    return XmlSerializationHelper.GetPropertyCached<bool>( m_reader, this,
                        SnapOptions.OptionsTemplateLazyLoad, "IsReadOnly", true );
                else
                    return GetProperty( ormt => ormt.IsReadOnly );
            }
        }
        /// <summary>
        /// IsReadOnlyMedia
        /// </summary>
        public bool IsReadOnlyMedia
        {
            get
            {
                if ( InternalLoad( m_reader, SnapOptions.OptionsTemplateLazyLoad ) )
                    return XmlSerializationHelper.GetPropertyCached<bool>( m_reader, this,
                        SnapOptions.OptionsTemplateLazyLoad, "IsReadOnlyMedia", true );
                else
                    return GetProperty( ormt => ormt.IsReadOnlyMedia );
            }
        }
        /// <summary>
        /// IsSparse
        /// </summary>
        public bool IsSparse
        {
            get
            {
                if ( InternalLoad( m_reader, SnapOptions.OptionsTemplateLazyLoad ) )
                    return XmlSerializationHelper.GetPropertyCached<bool>( m_reader, this,
                        SnapOptions.OptionsTemplateLazyLoad, "IsSparse", true );
                else
                    return GetProperty( ormt => ormt.IsSparse );
            }
        }
        /// <summary>
        /// MaxSize
        /// </summary>
        public double MaxSize
        {
            get
            {
                if ( InternalLoad( m_reader, SnapOptions.OptionsTemplateLazyLoad ) )
                    return XmlSerializationHelper.GetPropertyCached<double>( m_reader, this,
                        SnapOptions.OptionsTemplateLazyLoad, "MaxSize", true );
                else
                    return GetProperty( ormt => ormt.MaxSize );
            }
        }
        /// <summary>
        /// NumberOfDiskReads
        /// </summary>
        public long NumberOfDiskReads
        {
            get
            {
                if ( InternalLoad( m_reader, SnapOptions.OptionsTemplateLazyLoad ) )
                    return XmlSerializationHelper.GetPropertyCached<long>( m_reader, this,
                        SnapOptions.OptionsTemplateLazyLoad, "NumberOfDiskReads", true );
                else
                    return GetProperty( ormt => ormt.NumberOfDiskReads );
            }
        }
        /// <summary>
        /// NumberOfDiskWrites
        /// </summary>
        public long NumberOfDiskWrites
        {
            get
            {
                if ( InternalLoad( m_reader, SnapOptions.OptionsTemplateLazyLoad ) )
                    return XmlSerializationHelper.GetPropertyCached<long>( m_reader, this,
                        SnapOptions.OptionsTemplateLazyLoad, "NumberOfDiskWrites", true );
                else
                    return GetProperty( ormt => ormt.NumberOfDiskWrites );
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
        /// UsedSpace
        /// </summary>
        public double UsedSpace
        {
            get
            {
                if ( InternalLoad( m_reader, SnapOptions.OptionsTemplateLazyLoad ) )
                    return XmlSerializationHelper.GetPropertyCached<double>( m_reader, this,
                        SnapOptions.OptionsTemplateLazyLoad, "UsedSpace", true );
                else
                    return GetProperty( ormt => ormt.UsedSpace );
            }
        }
        /// <summary>
        /// VolumeFreeSpace
        /// </summary>
        public long VolumeFreeSpace
        {
            get
            {
                if ( InternalLoad( m_reader, SnapOptions.OptionsTemplateLazyLoad ) )
                    return XmlSerializationHelper.GetPropertyCached<long>( m_reader, this,
                        SnapOptions.OptionsTemplateLazyLoad, "VolumeFreeSpace", true );
                else
                    return GetProperty( ormt => ormt.VolumeFreeSpace );
            }
        }
        /// <summary>
        /// Name
        /// </summary>
        public override string Name
        {
            get
            {
                // Name overrides the base member, so ToString and the Name attribute in ToXml both
                // go through the same snapshot-or-live choice as the other properties.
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
            // Storing a non-null reader is what switches every getter from the live SMO object to
            // the snapshot, because InternalLoad then stops returning false. The parent id is kept
            // in the inherited m_parentId field.
            m_reader = reader;
            this.m_parentId = parentId;
            // Without ForceLoad nothing is read yet. The first property access triggers
            // InternalLoad with the lazy-load template instead of these options.
            if ( options.ForceLoad ) InternalLoad( m_reader, options );
        }

        /// <summary>
        /// ToString
        /// </summary>
        /// <returns>returns the name</returns>
        public override string ToString()
        {
            // Returns Name, so in snapshot mode calling ToString also triggers the one-time load
            // if it has not happened yet.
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
            // The attributes below are written between this call and WriteEndElement. With
            // XmlWriter, attributes can only be added while a start tag is still open, so any new
            // attribute belongs inside this block.
            this.WriteStartElement( w, parentId );

            // Each value is passed to GetValueSafe as a lambda, so the getter runs inside that
            // helper rather than before the call. The read itself follows the same
            // snapshot-or-live path as any other caller's.
            XmlSerializationHelper.WriteAttributeString( w, "AvailableSpace",
                GetValueSafe( () => this.AvailableSpace ) );

            XmlSerializationHelper.WriteAttributeString( w, "BytesReadFromDisk",
                GetValueSafe( () => this.BytesReadFromDisk ) );

            XmlSerializationHelper.WriteAttributeString( w, "BytesWrittenToDisk",
                GetValueSafe( () => this.BytesWrittenToDisk ) );

            XmlSerializationHelper.WriteAttributeString( w, "FileName",
                GetValueSafe( () => this.FileName ) );

            XmlSerializationHelper.WriteAttributeString( w, "Growth",
                GetValueSafe( () => this.Growth ) );

            XmlSerializationHelper.WriteAttributeString( w, "GrowthType",
                GetValueSafe( () => this.GrowthType ) );

            XmlSerializationHelper.WriteAttributeString( w, "ID",
                GetValueSafe( () => this.ID ) );

            XmlSerializationHelper.WriteAttributeString( w, "IsOffline",
                GetValueSafe( () => this.IsOffline ) );

            XmlSerializationHelper.WriteAttributeString( w, "IsPrimaryFile",
                GetValueSafe( () => this.IsPrimaryFile ) );

            XmlSerializationHelper.WriteAttributeString( w, "IsReadOnly",
                GetValueSafe( () => this.IsReadOnly ) );

            XmlSerializationHelper.WriteAttributeString( w, "IsReadOnlyMedia",
                GetValueSafe( () => this.IsReadOnlyMedia ) );

            XmlSerializationHelper.WriteAttributeString( w, "IsSparse",
                GetValueSafe( () => this.IsSparse ) );

            XmlSerializationHelper.WriteAttributeString( w, "MaxSize",
                GetValueSafe( () => this.MaxSize ) );

            XmlSerializationHelper.WriteAttributeString( w, "NumberOfDiskReads",
                GetValueSafe( () => this.NumberOfDiskReads ) );

            XmlSerializationHelper.WriteAttributeString( w, "NumberOfDiskWrites",
                GetValueSafe( () => this.NumberOfDiskWrites ) );

            XmlSerializationHelper.WriteAttributeString( w, "Size",
                GetValueSafe( () => this.Size ) );

            XmlSerializationHelper.WriteAttributeString( w, "UsedSpace",
                GetValueSafe( () => this.UsedSpace ) );

            XmlSerializationHelper.WriteAttributeString( w, "VolumeFreeSpace",
                GetValueSafe( () => this.VolumeFreeSpace ) );

            XmlSerializationHelper.WriteAttributeString( w, "Name",
                GetValueSafe( () => this.Name ) );

            // State and UserData are not declared in this class; they come from the base type.
            // They are written alongside the data file's own attributes, matching the State and
            // UserData keys that InternalLoad reads.
            XmlSerializationHelper.WriteAttributeString( w, "State",
                GetValueSafe( () => this.State ) );

            XmlSerializationHelper.WriteAttributeString( w, "UserData",
                GetValueSafe( () => this.UserData ) );
            this.WriteEndElement( w );

            // Urn and Properties are serialized after the element is closed and receive UniqId as
            // their parent id, so their link back to this data file rests on that id rather than
            // on nesting. The null-conditional calls write nothing when either object is null.
            Urn?.ToXml( w,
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
            // A null reader means there is no snapshot to read from. The false result tells each
            // getter to fall back to the wrapped SMO object.
            if ( reader == null ) return false;
            if ( !m_loaded )
            {
                // The flag is set before any read. The block therefore runs once per instance, and
                // a call that re-enters InternalLoad while the block is running skips it and
                // returns true instead of starting it again.
                m_loaded = true;

                // UniqId is the only result assigned to a member here, and it is the only read
                // that passes false as the last argument. The other results are discarded at this
                // point and fetched again through the getters' own GetPropertyCached calls.
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>( reader, this,
                    options, "UniqId", false );

                // The names and types of these reads mirror the getters and the attributes in
                // ToXml. Adding a property means adding it in all three places with the same key
                // string and type.
                XmlSerializationHelper.GetPropertyCached<double>( reader, this,
                    options, "AvailableSpace", true );

                XmlSerializationHelper.GetPropertyCached<long>( reader, this,
                    options, "BytesReadFromDisk", true );

                XmlSerializationHelper.GetPropertyCached<long>( reader, this,
                    options, "BytesWrittenToDisk", true );

                XmlSerializationHelper.GetPropertyCached<string>( reader, this,
                    options, "FileName", true );

                XmlSerializationHelper.GetPropertyCached<double>( reader, this,
                    options, "Growth", true );

                XmlSerializationHelper.GetPropertyCached<FileGrowthType>( reader, this,
                    options, "GrowthType", true );

                XmlSerializationHelper.GetPropertyCached<int>( reader, this,
                    options, "ID", true );

                XmlSerializationHelper.GetPropertyCached<bool>( reader, this,
                    options, "IsOffline", true );

                XmlSerializationHelper.GetPropertyCached<bool>( reader, this,
                    options, "IsPrimaryFile", true );

                XmlSerializationHelper.GetPropertyCached<bool>( reader, this,
                    options, "IsReadOnly", true );

                XmlSerializationHelper.GetPropertyCached<bool>( reader, this,
                    options, "IsReadOnlyMedia", true );

                XmlSerializationHelper.GetPropertyCached<bool>( reader, this,
                    options, "IsSparse", true );

                XmlSerializationHelper.GetPropertyCached<double>( reader, this,
                    options, "MaxSize", true );

                XmlSerializationHelper.GetPropertyCached<long>( reader, this,
                    options, "NumberOfDiskReads", true );

                XmlSerializationHelper.GetPropertyCached<long>( reader, this,
                    options, "NumberOfDiskWrites", true );

                XmlSerializationHelper.GetPropertyCached<double>( reader, this,
                    options, "Size", true );

                XmlSerializationHelper.GetPropertyCached<double>( reader, this,
                    options, "UsedSpace", true );

                XmlSerializationHelper.GetPropertyCached<long>( reader, this,
                    options, "VolumeFreeSpace", true );

                XmlSerializationHelper.GetPropertyCached<string>( reader, this,
                    options, "Name", true );

                // SQLState and object are the types used for the inherited State and UserData
                // values.
                XmlSerializationHelper.GetPropertyCached<SQLState>( reader, this,
                    options, "State", true );

                XmlSerializationHelper.GetPropertyCached<object>( reader, this,
                    options, "UserData", true );

                // Urn is read as an object rather than as an attribute value, and no factory is
                // supplied for it.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>( reader, this,
                    options, "Urn" );

                // Properties is given a factory that builds a SqlPropertyCollection with this data
                // file as its owner.
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>( reader, this,
                    options, "Properties", () => new SqlPropertyCollection( this, null ) );
            }

            // True is returned whether the load ran now or earlier, so the getters keep using the
            // snapshot for as long as m_reader is non-null.
            return true;
        }

#endregion
    }
}
