using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Engine;
using System.Runtime.InteropServices;
using SelsaRen.Common;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
namespace SelsaRen.Backup
{
	/// <summary>
	/// Represents a Table in SQL Server database.
	/// </summary>
  [Serializable]
  [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)] 
  public sealed partial class Table : ITable, ISerializable, IDisposable
  {
    #region Private Member Variables 
    
    /// <summary>
    /// Not serialized, so a deserialized Table has no data source: RowCount throws and DataSource
    /// returns null.
    /// </summary>
    [NonSerialized]
    private DataSource                                                m_dataSource;
    
    private object                                                    m_monitor;
    private volatile bool                                             m_initialized;

    private TableName                                                 m_tableName;
    private bool                                                      m_isKnown;

    /// <summary>
    /// Keyed by column id. Read it only through members that call LazyInitialization first.
    /// </summary>
    private Dictionary<int, IColumn>                                  m_columns;
    
    #endregion
    
    #region Public Member Functions

    /// <summary>
    /// Returns the string representation of this object instance.
    /// </summary>
    /// 
    /// <returns>
    /// A string containing the string representation of this object instance.
    /// </returns>
    /// 
    public sealed override string ToString()
    {
      return m_tableName.FullName;
    }

    #endregion
    

    #region Public Properties

    /// <summary>
    /// Gets the ID of the table.
    /// </summary>
    /// 
    /// <value>
    /// A value representing the ID of the table.
    /// </value>
    public int Id
    {
      get
      {
        return m_tableName.Id;
      }
    }

    /// <summary>
    /// Gets the fully qualified name of the table.
    /// </summary>
    /// 
    /// <value>
    /// A string value representing the fully qualified name of the table.
    /// </value>
    public string FullName
    {
      get
      {
        return m_tableName.FullName;
      }
    }

    /// <summary>
    /// Returns a collection of columns within the table.
    /// </summary>
    /// 
    /// <value>
    /// The ValueCollection of a Dictionary of IColumn with the column ids as keys.
    /// </value>
    public Dictionary<int, IColumn>.ValueCollection Columns
    {
      get
      {
        // This is a live view of the dictionary, not a copy. Dictionary gives no ordering
        // guarantee, so do not rely on column order here.
        LazyInitialization();

        return m_columns.Values;
      }
    }

    /// <summary>
    /// Provides the access to individual column in the table.
    /// </summary>
    /// 
    /// <value>
    /// An IColumn object that represents the column with the specified Id
    /// </value>        
    public IColumn this[int colid] 
    {
      get 
      { 
        LazyInitialization();
        // An unknown column id yields null rather than a KeyNotFoundException, so callers must
        // check the result.
        return ( m_columns.ContainsKey( colid )) ? m_columns[ colid ] : null;
      }
    }

    /// <summary>
    /// Gets a value indicating whether the table is a system table.
    /// </summary>
    /// 
    /// <value>
    /// True if the table is a system table; otherwise false.
    /// </value>
    public bool IsSystemTable
    {
      get 
      { 
        return m_tableName.IsSystem; 
      }
    }

    /// <summary>
    /// Returns the name of the schema, that contains the table.
    /// </summary>
    /// 
    /// <value>
    /// A string that represents the name of the schema, that contains the table.
    /// </value>
    public string SchemaName 
    {
      get 
      { 
        return m_tableName.Schema; 
      }    
    }

    /// <summary>
    /// Returns the table name.
    /// </summary>
    /// 
    /// <value>
    /// A string that represents the table name.
    /// </value>
    public string Name 
    {
      get 
      { 
        return m_tableName.Name; 
      }    
    }
    
    /// <summary>
    /// Gets a value indicating whether the table is known, that is, it was loaded from the loaded dictionary.
    /// </summary>
    /// 
    /// <value>
    /// True if the table is known; otherwise false.
    /// </value>
    public bool IsKnown 
    { 
      get 
      {         
        return m_isKnown; 
      }
    }

    /// <summary>
    ///  Returns the number of rows in this table.
    /// </summary>
    /// 
    /// <value>
    /// An unsigned 64-bit integer value that indicates number of rows in this table.
    /// </value>
    /// 
    public ulong RowCount
    {
      get
      {
        // The count is not cached; the data source is asked on every read. Only an
        // IOfflineDataSource can count rows. Any other type, or a null data source as after
        // deserialization, ends in the exception below.
        IOfflineDataSource offlineDataSource = m_dataSource as IOfflineDataSource;

        if( offlineDataSource == null )
        {
          throw new BackupException( "Internal error: type of object is incorrect (4)" );
        }

        return offlineDataSource.GetTableRowCount( this );
      }
    }

    /// <summary>
    /// Returns the IDs of the columns within this table as an IEnumerator.
    /// </summary>
    /// 
    /// <value>
    /// An IEnumerator providing array like access to a collection of int that represent the ids of the columns within the table.
    /// </value>
    /// 
    public Dictionary<int, IColumn>.KeyCollection ColumnIds
    {
      get
      {
        LazyInitialization();

        return m_columns.Keys;
      }
    }

    #endregion
    
    #region Constructors and Destructors

    /// <summary>
    /// Initializes a new instance of the Table class with the serialized data. 
    /// </summary>
    /// 
    /// <remarks> 
    /// This is necessary because the default implementation of ISerializable does not call the corresponding 
    /// constructors of all the base classes.
    /// </remarks>
    /// 
    /// <param name="info"> The <see cref='System.Runtime.Serialization.SerializationInfo'/> object that holds the serialized object data.</param>
    /// <param name="context"> The contextual information about the source or destination </param>
    /// 
    /// <exception cref="System.ArgumentNullException">When reading from the <paramref name="info"/> fails.</exception>
    /// <exception cref="System.Runtime.Serialization.SerializationException">When the operation fails.</exception>
    /// <exception cref="System.Security.SecurityException">When the caller does not have the required Security permission.</exception>
    /// 
    public Table( SerializationInfo info, StreamingContext context )
    {
      // The data source is not restored here because the field is not serialized, so this instance
      // cannot report RowCount.
      Utility.DeserializeAllMembers( this, info, context );
    }

    /// <summary>
    /// Implements ISerializable interface. Populates the provided <paramref name="info"/> with the data for serialization.
    /// </summary>
    /// 
    /// <remarks> 
    /// This is necessary because the default implementation of ISerializable does not call the corresponding 
    /// constructors of all the base classes.
    /// </remarks>
    /// 
    /// <param name="info"> The <see cref='System.Runtime.Serialization.SerializationInfo'/> object to populate with data.</param>
    /// <param name="context"> The contextual information about the source or destination </param>
    /// 
    /// <exception cref="System.ArgumentNullException">When writing to the <paramref name="info"/> fails.</exception>
    /// <exception cref="System.Runtime.Serialization.SerializationException">When the operation fails.</exception>
    /// <exception cref="System.Security.SecurityException">When the caller does not have the required Security permission.</exception>
    ///
    public void GetObjectData( SerializationInfo info, StreamingContext context )
    {
      // Columns must be loaded before members are written out. A deserialized copy has no data
      // source to load them from later.
      LazyInitialization();
      Utility.SerializeAllMembers( this, info, context );
    }

    #endregion
    
    #region Internal Properties

    /// <summary>
    /// Returns the DataSource class instance.
    /// </summary>
    /// 
    /// <value>
    /// A DataSource object instance.
    /// </value>
    /// 
    internal DataSource DataSource
    {
      get
      {
        return m_dataSource;
      }
    }
    
    #endregion


    #region Protected Methods

    /// <summary> 
    /// This function cleans up unmanaged and managed resources.
    /// </summary>
    /// 
    /// <param name="disposing">
    /// When managed resources are to be cleaned up this shall be set to true, otherwise false.
    /// </param>
    /// 
    [HandleProcessCorruptedStateExceptions]
    protected void Dispose( bool disposing ) 
    {
      if( disposing )
      {
      }
    }

    #endregion


    #region Public Methods

    /// <summary> 
    /// This function cleans up unmanaged and managed resources.
    /// </summary>
    /// 
    public void Dispose() 
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion

  }

  /// <summary>
  /// Represents data that was extracted from a row during reading transaction log of a SQL Server database.
  /// </summary> 
  [Serializable]
  [System.Reflection.Obfuscation( Exclude = true, ApplyToMembers = true)] 
  public sealed partial class Row : IRow, ISerializable
  {
    /// <summary>
    /// This class is used to ensure that a CoreOperation object instance
    /// is acquired and securely disposed even when exceptions occur. 
    /// </summary> 
    internal class CoreOperationWrapper : IDisposable
    {     
      #region Private Member Variables

      [NonSerialized]
      private readonly CoreOperation m_coreOperation;
      
      #endregion

      #region Protected Methods

      /// <summary> 
      /// This function cleans up unmanaged and managed resources.
      /// </summary>
      /// 
      /// <param name="disposing">
      /// When managed resources are to be cleaned up this shall be set to true, otherwise false.
      /// </param>
      /// 
      [HandleProcessCorruptedStateExceptions]
      protected virtual void Dispose( bool disposing )
      {
        if( disposing )
        {
          // Must call all destructors within the finally block, to avoid being
          // interrupted by an asynchronous exception (for example Thread.Abort())

          try
          {
          }
          finally
          {
            if( m_coreOperation != null )
            {
              m_coreOperation.Dispose();
            }
          }
        }
      }

      #endregion

      #region Public Methods

      public void Release()
      {
      }

      /// <summary> 
      /// This function cleans up unmanaged and managed resources.
      /// </summary>
      /// 
      public void Dispose()
      {
        Dispose( true );
        GC.SuppressFinalize( this );
      }

      #endregion
    }
   
    #region Private Member Variables

    private ITable                                                    m_table;
    /// <summary>
    /// SortedDictionary makes fields, ids and enumeration come out in ascending column id order. It
    /// holds the row's fields only after lazy initialization has run.
    /// </summary>
    private SortedDictionary<int, IField>                             m_values;
    private ushort                                                    m_slotId;
    [NonSerialized]
    private CoreRow                                                   m_coreRow;

    [NonSerialized]
    private Object                                                    m_monitor;

    #endregion

    #region Public Member Functions
    
    /// <summary>
    ///  Implements the IEnumerable interface.
    /// </summary>
    /// 
    /// <returns>
    /// An IEnumerator instance.
    /// </returns>
    /// 
    public System.Collections.IEnumerator GetEnumerator()
    {
      // Decode first, so the enumerator walks the decoded fields in column id order.
      LazyInitialization();

      return m_values.Values.GetEnumerator();
    }

    /// <remarks> 
    /// The following interface member is explicitly implemented to strongly type the IEnumerator object.
    /// </remarks>
    /// 
    System.Collections.Generic.IEnumerator<IField> System.Collections.Generic.IEnumerable<IField>.GetEnumerator()
    {
      // Same requirement as the non-generic enumerator: decode before touching m_values.
      LazyInitialization();

      return m_values.Values.GetEnumerator();
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Returns the number of columns within the row.
    /// </summary>
    /// 
    /// <value>
    /// An integer that represents the number of columns within the row.
    /// </value>
    /// 
    public Int32 Count
    {
      get
      {
        // Counts the decoded fields, which forces decoding on first use.
        LazyInitialization();
        
        return m_values.Count;
      }
    }
    
    /// <summary>
    /// Returns the IDs of the columns within this row as an IEnumerator.
    /// </summary>
    /// 
    /// <value>
    /// An IEnumerator providing array like access to a collection of int that represent the ids of the columns within the row.
    /// </value>
    /// 
    public SortedDictionary<int, IField>.KeyCollection ColumnIds
    {
      get
      {
        LazyInitialization();

        return m_values.Keys;
      }      
    }

    /// <summary>
    /// Returns the fields within this row as an IEnumerator.
    /// </summary>
    /// 
    /// <value>
    /// An IEnumerator providing array like access to a collection of fields within the row.
    /// </value>
    /// 
    public SortedDictionary<int, IField>.ValueCollection Fields
    {
      get
      {
        LazyInitialization();

        return m_values.Values;
      }
    }

    /// <summary>
    /// Provides the access to individual column in the row.
    /// </summary>
    /// 
    /// <value>
    /// An IField object that represents the column with the specified name
    /// </value>        
    public IField this[ string columnName ]
    {
      get
      {        
        // Going through Fields triggers decoding. The scan is linear and returns the first field
        // whose name matches exactly, using case-sensitive ordinal ==. If no field matches, the
        // result is null.
        foreach( Field field in Fields )
        {
          if( field.Name == columnName )
          {
            return field;
          }
        }

        return null;
      }
    }

    /// <summary>
    /// Provides the access to individual column in the row.
    /// </summary>
    /// 
    /// <value>
    /// An IField object that represents the column with the specified Id
    /// </value>        
    public IField this[ int colid ]
    {
      get
      {
        LazyInitialization();

        // An unknown column id yields null rather than an exception.
        return ( m_values.ContainsKey( colid ) ) ? m_values[ colid ] : null;
      }
    }

    /// <summary>
    /// Determines whether a row is valid.
    /// </summary>
    /// 
    /// <value>
    /// True if the row is valid; otherwise false.
    /// </value>
    /// 
    public bool IsValid
    {
      get
      {
        LazyInitialization();

        // Validity means at least one field was decoded. For example, a record that decodes to 0
        // fields reports false.
        return ( m_values.Count > 0 );
      }
    }

    /// <summary>
    /// Gets the table containing the specified row.
    /// </summary>
    /// 
    /// <value>
    /// An ITable object instance representing the table that contains this row.
    /// </value>
    ///     
    public ITable Table
    {
      get
      {
        return m_table;
      }
    }

    /// <summary>
    /// Gets the slot containing the specified row.
    /// </summary>
    /// 
    /// <value>
    /// An unsigned short value representing the slot of the row.
    /// </value>
    ///     
    public UInt16 SlotId
    {
      get
      {
        return m_slotId;
      }
    }
       
    #endregion

    #region Constructors and Destructors

    /// <summary>
    /// Initializes a new instance of the Row class.
    /// </summary>
    /// 
    /// <param name="table"> Table object instance that will contain this row.</param>
    /// <param name="coreRow"> Core row pointer.</param>
    /// <param name="slotId"> Slot ID that the row is located in.</param>
    private unsafe Row( ITable table, std.OpaqueRecord16_26* coreRow, ushort slotId )
    {
      m_table = table;
      m_slotId = slotId;
      // No decoding happens here. It is deferred until fields, ids, Count, IsValid, an enumerator
      // or serialization is first requested.
      m_coreRow = new CoreRow( coreRow );
      m_monitor = new Object();
    }

    /// <summary>
    /// Initializes a new instance of the Row class with the serialized data. 
    /// </summary>
    /// 
    /// <remarks> 
    /// This is necessary because the default implementation of ISerializable does not call the corresponding 
    /// constructors of all the base classes.
    /// </remarks>
    /// 
    /// <param name="info"> The <see cref='System.Runtime.Serialization.SerializationInfo'/> object that holds the serialized object data.</param>
    /// <param name="context"> The contextual information about the source or destination </param>
    /// 
    /// <exception cref="System.ArgumentNullException">When reading from the <paramref name="info"/> fails.</exception>
    /// <exception cref="System.Runtime.Serialization.SerializationException">When the operation fails.</exception>
    /// <exception cref="System.Security.SecurityException">When the caller does not have the required Security permission.</exception>
    /// 
    public Row( SerializationInfo info, StreamingContext context )
    {
      // m_coreRow and m_monitor stay null. Lazy initialization is therefore a no-op, and the row
      // exposes only the serialized fields.
      Utility.DeserializeAllMembers( this, info, context );
    }

    /// <summary>
    /// Implements ISerializable interface. Populates the provided <paramref name="info"/> with the data for serialization.
    /// </summary>
    /// 
    /// <remarks> 
    /// This is necessary because the default implementation of ISerializable does not call the corresponding 
    /// constructors of all the base classes.
    /// </remarks>
    /// 
    /// <param name="info"> The <see cref='System.Runtime.Serialization.SerializationInfo'/> object to populate with data.</param>
    /// <param name="context"> The contextual information about the source or destination </param>
    /// 
    /// <exception cref="System.ArgumentNullException">When writing to the <paramref name="info"/> fails.</exception>
    /// <exception cref="System.Runtime.Serialization.SerializationException">When the operation fails.</exception>
    /// <exception cref="System.Security.SecurityException">When the caller does not have the required Security permission.</exception>
    ///
    public void GetObjectData( SerializationInfo info, StreamingContext context )
    {
      // The native record is not serialized, so it must be decoded now. Otherwise its fields would
      // be lost from the copy.
      LazyInitialization();
      Utility.SerializeAllMembers( this, info, context );
    }

    #endregion

    #region Internal Static Methods

    /// <summary>
    /// Creates a new instance of the Row class.
    /// </summary>
    /// 
    /// <param name="table"> Table object instance that will contain this row.</param>
    /// <param name="coreRow"> Core row pointer.</param>
    /// <param name="slotId"> Slot ID that the row is located in.</param>
    /// 
    /// <returns>
    /// A new instance of the Row class.
    /// </returns>
    /// 
    internal static unsafe Row Create( ITable table, std.OpaqueRecord16_26* coreRow, ushort slotId )
    {   
      // The constructor is private, so this is the only way to build a row over a native record.
      return new Row( table, coreRow, slotId );
    }
    #endregion

    #region Internal Methods

    internal void ScheduleLazyInitialization()
    {
    }


    #endregion

    #region Private Methods

    /// <summary>
    /// Ensures that lazy initialization is executed if it hasn't been.
    /// </summary>
    /// 
    private void LazyInitialization( [MarshalAs(UnmanagedType.U1)] bool waitForLock )
    {
        if( m_coreRow != null )
      {
   
           // Follows the same ordering rule as the parameterless overload below.
           CreateValuesFromCoreRow();

          // This **MUST** be the last statement, it releases the core row memory
          // used in lazy initialization mode, and makes this method a no-op from now on.
          // This must be set after CreateValuesFromCoreRow() has been executed.
          m_coreRow = null;
           
      }
    }
    
    /// <summary>
    /// Ensures that lazy initialization is executed if it hasn't been.
    /// </summary>
    /// 
    private void LazyInitialization()
    {
        if( m_coreRow != null )
      {
        // If this throws, m_coreRow is still set, so the next access retries the decode instead of
        // exposing an empty row. Clearing m_coreRow before this call would make the row look
        // initialized with no values.
        CreateValuesFromCoreRow();

        // This **MUST** be the last statement, it releases the core row memory
        // used in lazy initialization mode, and makes this method a no-op from now on.
        // This must be set after CreateValuesFromCoreRow() has been executed.
        m_coreRow = null;
      }
    }

    #endregion
  }
}
