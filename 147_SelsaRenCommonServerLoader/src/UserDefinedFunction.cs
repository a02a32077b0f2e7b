/*
 * Wraps an SMO user-defined function so that each of its properties can come from one of two
 * sources. One source is the live SMO object, read through GetProperty. The other is a snapshot
 * that FromXml attaches as a reader. When a reader is present, the first getter call runs
 * InternalLoad once to pull every field and child collection from the snapshot, and later getters
 * read the cached values. ToXml writes the same fields back as one element, followed by child
 * elements keyed by UniqId.
 */
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections.Specialized;
using System.Xml;
using SelsaRen.Diff.ObjectModel.SqlPermissions;
using SelsaRen.Common.Serialization;
using SelsaRen.Common.Model;
using System.Xml.Serialization;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Every public getter follows the same two-way rule: snapshot value when a reader is attached,
    /// otherwise the wrapped SMO object.
    /// </summary>
    public class UserDefinedFunction : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.UserDefinedFunction>, ISqlObject, ISqlScriptableObject
    {
        
        /// <summary>
        /// Wraps a live SMO function under its parent object. Until FromXml supplies a reader,
        /// m_reader stays unset, InternalLoad returns false, and every getter reads the SMO object.
        /// </summary>
        internal UserDefinedFunction(Microsoft.SqlServer.Management.Smo.UserDefinedFunction OriginalObject, SqlObjectBase Parent) : base (OriginalObject, Parent) { }
        
        /// <summary>
        /// Creates an instance with no SMO object passed in. The properties become usable through
        /// the snapshot path once FromXml has stored a reader.
        /// </summary>
        public UserDefinedFunction() { }
		
		#region public properties

        /// <summary>
        /// The pattern used by every scalar getter. InternalLoad returns false only when m_reader
        /// is null, and then the value comes from the SMO object. With a reader, the first call to
        /// any getter loads all fields and sets m_loaded. That call and every later one then return
        /// the cached "AnsiNullsStatus" value. For example, reading AnsiNullsStatus and then Owner
        /// loads the snapshot once, not twice. The lazy-load options template is used here rather
        /// than the options passed to FromXml.
        /// </summary>
        public bool AnsiNullsStatus {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "AnsiNullsStatus" , true) ;
                return this.GetProperty( x => x.AnsiNullsStatus );
            }
        }
        /// <summary>
        /// Same two-way read as the other scalar getters, under the "AssemblyName" key.
        /// </summary>
        public string AssemblyName {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "AssemblyName" , true) ;
                return this.GetProperty( x => x.AssemblyName );
            }
        }
        /// <summary>
        /// The collection getters differ from the scalar ones in two ways. On the snapshot path,
        /// they return the object that InternalLoad cached, with null as the default. On the SMO
        /// path, each call builds a new CheckCollection around the SMO collection with this object
        /// as parent. Two reads therefore return two different wrapper instances, so don't rely on
        /// reference equality between them.
        /// </summary>
        public CheckCollection Checks {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<CheckCollection> ( m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "Checks" , null ) ;
                return new CheckCollection( this.GetProperty( x => x.Checks ) , this );
            }
        }
        /// <remarks>UserDefinedFunction.ClassName in Microsoft.SqlServer.SMO assembly</remarks>
        public string ClassName {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "ClassName" , true) ;
                return this.GetProperty( x => x.ClassName );
            }
        }
        /// <summary>
        /// Same split as Checks. The live path wraps the SMO column collection in a fresh
        /// ColumnCollection on every call.
        /// </summary>
        public ColumnCollection Columns {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<ColumnCollection> ( m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "Columns" , null ) ;
                return new ColumnCollection( this.GetProperty( x => x.Columns ) , this );
            }
        }
        /// <summary>
        /// The snapshot path returns a DateTime read back from the cached "CreateDate" entry. The
        /// live path reads it from SMO.
        /// </summary>
        public DateTime CreateDate {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "CreateDate" , true) ;
                return this.GetProperty( x => x.CreateDate );
            }
        }
        /// <summary>
        /// DataType is wrapped like the collections. Each call on the live path creates a new
        /// DataType around the SMO value.
        /// </summary>
        public DataType DataType {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<DataType> ( m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "DataType" , null ) ;
                return new DataType( this.GetProperty( x => x.DataType ) , this );
            }
        }
        public DateTime DateLastModified {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "DateLastModified" , true) ;
                return this.GetProperty( x => x.DateLastModified );
            }
        }
        public string ExecutionContextPrincipal {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "ExecutionContextPrincipal" , true) ;
                return this.GetProperty( x => x.ExecutionContextPrincipal );
            }
        }
        /// <summary>
        /// ToXml reads this getter with a null-conditional call, so a null result from the snapshot
        /// simply omits extended properties from the output.
        /// </summary>
        public ExtendedPropertyCollection ExtendedProperties {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection> ( m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "ExtendedProperties" , null ) ;
                return new ExtendedPropertyCollection( this.GetProperty( x => x.ExtendedProperties ) , this );
            }
        }
        /// <summary>
        /// An enum value, cached by InternalLoad under "FunctionType" as UserDefinedFunctionType.
        /// </summary>
        public UserDefinedFunctionType FunctionType {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<UserDefinedFunctionType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "FunctionType" , true) ;
                return this.GetProperty( x => x.FunctionType );
            }
        }
        /// <summary>
        /// On the snapshot path, ID is the value stored with the snapshot. It is separate from
        /// UniqId, which InternalLoad assigns and ToXml uses as the parent key for child elements.
        /// </summary>
        public int ID {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "ID" , true) ;
                return this.GetProperty( x => x.ID );
            }
        }
        public ImplementationType ImplementationType {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<ImplementationType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "ImplementationType" , true) ;
                return this.GetProperty( x => x.ImplementationType );
            }
        }
        /// <summary>
        /// Like the other collections, the live path rebuilds the wrapper on every call. ToXml
        /// writes this collection only when INDEX is not in IgnoreObjectType.
        /// </summary>
        public IndexCollection Indexes {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<IndexCollection> ( m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "Indexes" , null ) ;
                return new IndexCollection( this.GetProperty( x => x.Indexes ) , this );
            }
        }
        public bool IsDeterministic {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "IsDeterministic" , true) ;
                return this.GetProperty( x => x.IsDeterministic );
            }
        }
        public bool IsEncrypted {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "IsEncrypted" , true) ;
                return this.GetProperty( x => x.IsEncrypted );
            }
        }
        public bool IsNativelyCompiled {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "IsNativelyCompiled" , true) ;
                return this.GetProperty( x => x.IsNativelyCompiled );
            }
        }
        public bool IsSchemaBound {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "IsSchemaBound" , true) ;
                return this.GetProperty( x => x.IsSchemaBound );
            }
        }
        public bool IsSchemaOwned {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "IsSchemaOwned" , true) ;
                return this.GetProperty( x => x.IsSchemaOwned );
            }
        }
        /// <summary>
        /// ToXml calls this getter first and skips the whole object when IgnoreSystemObject is set
        /// and this returns true.
        /// </summary>
        public bool IsSystemObject {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "IsSystemObject" , true) ;
                return this.GetProperty( x => x.IsSystemObject );
            }
        }
        public string MethodName {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "MethodName" , true) ;
                return this.GetProperty( x => x.MethodName );
            }
        }
        /// <summary>
        /// The live path creates a new OrderColumnCollection per call. ToXml writes it unless
        /// ORDERCOLUMN is ignored.
        /// </summary>
        public OrderColumnCollection OrderColumns {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<OrderColumnCollection> ( m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "OrderColumns" , null ) ;
                return new OrderColumnCollection( this.GetProperty( x => x.OrderColumns ) , this );
            }
        }
        public string Owner {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "Owner" , true) ;
                return this.GetProperty( x => x.Owner );
            }
        }
        /// <summary>
        /// Parameters are read from the snapshot or wrapped fresh from SMO. ToXml omits them when
        /// USERDEFINEDFUNCTIONPARAMETER is ignored.
        /// </summary>
        public UserDefinedFunctionParameterCollection Parameters {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<UserDefinedFunctionParameterCollection> ( m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "Parameters" , null ) ;
                return new UserDefinedFunctionParameterCollection( this.GetProperty( x => x.Parameters ) , this );
            }
        }
        public bool QuotedIdentifierStatus {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "QuotedIdentifierStatus" , true) ;
                return this.GetProperty( x => x.QuotedIdentifierStatus );
            }
        }
        public bool ReturnsNullOnNullInput {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "ReturnsNullOnNullInput" , true) ;
                return this.GetProperty( x => x.ReturnsNullOnNullInput );
            }
        }
        public string Schema {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "Schema" , true) ;
                return this.GetProperty( x => x.Schema );
            }
        }
        public string TableVariableName {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "TableVariableName" , true) ;
                return this.GetProperty( x => x.TableVariableName );
            }
        }
        /// <summary>
        /// TextBody and TextHeader are cached as plain strings under their own keys, so both come
        /// back exactly as the snapshot stored them.
        /// </summary>
        public string TextBody {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "TextBody" , true) ;
                return this.GetProperty( x => x.TextBody );
            }
        }
        public string TextHeader {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "TextHeader" , true) ;
                return this.GetProperty( x => x.TextHeader );
            }
        }
        public bool TextMode {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "TextMode" , true) ;
                return this.GetProperty( x => x.TextMode );
            }
        }
        /// <summary>
        /// Overrides the base Name with the same snapshot-or-SMO rule. ToString returns this value.
        /// </summary>
        public override string Name {
            get {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,  "Name" , true) ;
                return this.GetProperty( x => x.Name );
            }
        }
		
		#endregion

        #region public methods
		
        /// <summary>
        /// Delegates to the base GenerateScript without options. ToXml calls this overload when
        /// IncludeScript is set.
        /// </summary>
        public StringCollection Script()
        {
            return GenerateScript();
        }
		
        /// <summary>
        /// Same as Script(), but passes the caller's options through to GenerateScript.
        /// </summary>
        public StringCollection Script(ScriptGeneratorOptions Options)
        {
            return GenerateScript(Options);
        }

		#endregion
		
		
        #region internal methods
		
        /// <summary>
        /// Only records the reader and parent id. Nothing is read from the snapshot yet unless
        /// ForceLoad is set. m_reader must be assigned first, because both InternalLoad and every
        /// getter use it. With ForceLoad, the load runs under the passed options rather than the
        /// lazy-load template. m_loaded is then set, so later getters use the cached values without
        /// reloading.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }
		
        /// <summary>
        /// Returns Name. When neither the snapshot nor SMO supplies a name, this returns null.
        /// </summary>
        public override string ToString() { return this.Name; }
		
        /// <summary>
        /// Emits one element of attributes for this function, then its child objects. Each child is
        /// written with UniqId as its parent id, which links the children back to this element.
        /// </summary>
        public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
        {
            // A skipped system object writes nothing at all, so none of its child elements appear
            // either.
            if (options.IgnoreSystemObject && this.IsSystemObject)
                return;

            // Each attribute value is read through its getter inside GetValueSafe. On a
            // snapshot-backed object, the first of these reads triggers the full InternalLoad.
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString( w, "AnsiNullsStatus", this.GetValueSafe( () => AnsiNullsStatus )  );
            XmlSerializationHelper.WriteAttributeString( w, "AssemblyName", this.GetValueSafe( () => AssemblyName )  );
            XmlSerializationHelper.WriteAttributeString( w, "ClassName", this.GetValueSafe( () => ClassName )  );
            XmlSerializationHelper.WriteAttributeString( w, "CreateDate", this.GetValueSafe( () => CreateDate )  );
            XmlSerializationHelper.WriteAttributeString( w, "DateLastModified", this.GetValueSafe( () => DateLastModified )  );
            XmlSerializationHelper.WriteAttributeString( w, "ExecutionContextPrincipal", this.GetValueSafe( () => ExecutionContextPrincipal )  );
            XmlSerializationHelper.WriteAttributeString( w, "FunctionType", this.GetValueSafe( () => FunctionType )  );
            XmlSerializationHelper.WriteAttributeString( w, "ID", this.GetValueSafe( () => ID )  );
            XmlSerializationHelper.WriteAttributeString( w, "ImplementationType", this.GetValueSafe( () => ImplementationType )  );
            XmlSerializationHelper.WriteAttributeString( w, "IsDeterministic", this.GetValueSafe( () => IsDeterministic )  );
            XmlSerializationHelper.WriteAttributeString( w, "IsEncrypted", this.GetValueSafe( () => IsEncrypted )  );
            XmlSerializationHelper.WriteAttributeString( w, "IsNativelyCompiled", this.GetValueSafe( () => IsNativelyCompiled )  );
            XmlSerializationHelper.WriteAttributeString( w, "IsSchemaBound", this.GetValueSafe( () => IsSchemaBound )  );
            XmlSerializationHelper.WriteAttributeString( w, "IsSchemaOwned", this.GetValueSafe( () => IsSchemaOwned )  );
            XmlSerializationHelper.WriteAttributeString( w, "IsSystemObject", this.GetValueSafe( () => IsSystemObject )  );
            XmlSerializationHelper.WriteAttributeString( w, "MethodName", this.GetValueSafe( () => MethodName )  );
            XmlSerializationHelper.WriteAttributeString( w, "Owner", this.GetValueSafe( () => Owner )  );
            XmlSerializationHelper.WriteAttributeString( w, "QuotedIdentifierStatus", this.GetValueSafe( () => QuotedIdentifierStatus )  );
            XmlSerializationHelper.WriteAttributeString( w, "ReturnsNullOnNullInput", this.GetValueSafe( () => ReturnsNullOnNullInput )  );
            XmlSerializationHelper.WriteAttributeString( w, "TableVariableName", this.GetValueSafe( () => TableVariableName )  );
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe( () => Name )); 
            XmlSerializationHelper.WriteAttributeString(w, "Schema", this.GetValueSafe(() => Schema));
            XmlSerializationHelper.WriteAttributeString( w, "TextBody", this.GetValueSafe( () => TextBody )  );
            XmlSerializationHelper.WriteAttributeString( w, "TextHeader", this.GetValueSafe( () => TextHeader )  );
            XmlSerializationHelper.WriteAttributeString( w, "TextMode", this.GetValueSafe( () => TextMode )  );
            // State and UserData are not declared in this class. They are written and loaded under
            // the same keys used here.
            XmlSerializationHelper.WriteAttributeString( w, "State", this.GetValueSafe( () => State )  );
            XmlSerializationHelper.WriteAttributeString( w, "UserData", this.GetValueSafe( () => UserData )  );
            WriteEndElement(w);

            // With IncludeScript, the generated script lines are written as "AxScript" entries
            // under UniqId. This calls Script(), so it relies on whatever GenerateScript needs to
            // produce a script.
            if(options.IncludeScript)
            XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
            
            // Urn and the child objects below are null-conditional. A missing value writes no
            // element instead of throwing.
            this.Urn?.ToXml(w, UniqId, options);
            
            ExtendedProperties?.ToXml(w, UniqId, options);
            
            // Four child kinds can be switched off through IgnoreObjectType: parameters, indexes,
            // columns and order columns. Checks, DataType and Properties are always written when
            // they are non-null.
            if(!options.IgnoreObjectType[SnapObjectType.USERDEFINEDFUNCTIONPARAMETER] )
			Parameters?.ToXml(w, UniqId, options);
            
            if(!options.IgnoreObjectType[SnapObjectType.INDEX] )
			Indexes?.ToXml(w, UniqId, options);
            
            if(!options.IgnoreObjectType[SnapObjectType.COLUMN] )
            Columns?.ToXml(w, UniqId, options);
            
            if(!options.IgnoreObjectType[SnapObjectType.ORDERCOLUMN] )
            OrderColumns?.ToXml(w, UniqId, options);
            
            Checks?.ToXml(w, UniqId, options);
            
            DataType?.ToXml(w, UniqId, options);
            
            // Properties is cached by InternalLoad under "Properties" but has no getter in this
            // class. It is written last, after DataType.
            Properties?.ToXml(w, UniqId, options);
        }
		
        #endregion
		
        /// <summary>
        /// Returns false only when there is no reader, which sends getters down the SMO path.
        /// Otherwise it returns true, and it pulls the snapshot into the cache only on the first
        /// call.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
                return false;
            if (!m_loaded) 
            {
                // m_loaded is set before any reading starts. If anything reached through this
                // object during the load calls a getter, InternalLoad then returns true at once
                // instead of starting the load again.
                m_loaded = true;

                // UniqId is assigned from the snapshot here, and it is the only value this method
                // stores in a field. ToXml uses it as the parent id for every child element. This
                // call passes false as its last argument, where every other scalar read passes
                // true.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader,  this, options,  "UniqId" , false) ;
                // These reads are not used here. They fill the cache that the getters later read
                // with the same key and type. A key's type must match its getter, for example bool
                // for "AnsiNullsStatus", or the cached entry and the getter would disagree.
                XmlSerializationHelper.GetPropertyCached<bool>(reader,  this, options,  "AnsiNullsStatus" , true) ;
                XmlSerializationHelper.GetPropertyCached<string>(reader,  this, options,  "AssemblyName" , true) ;
                XmlSerializationHelper.GetPropertyCached<string>(reader,  this, options,  "ClassName" , true) ;
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader,  this, options,  "CreateDate" , true) ;
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader,  this, options,  "DateLastModified" , true) ;
                XmlSerializationHelper.GetPropertyCached<string>(reader,  this, options,  "ExecutionContextPrincipal" , true) ;
                XmlSerializationHelper.GetPropertyCached<UserDefinedFunctionType>(reader,  this, options,  "FunctionType" , true) ;
                XmlSerializationHelper.GetPropertyCached<int>(reader,  this, options,  "ID" , true) ;
                XmlSerializationHelper.GetPropertyCached<ImplementationType>(reader,  this, options,  "ImplementationType" , true) ;
                XmlSerializationHelper.GetPropertyCached<bool>(reader,  this, options,  "IsDeterministic" , true) ;
                XmlSerializationHelper.GetPropertyCached<bool>(reader,  this, options,  "IsEncrypted" , true) ;
                XmlSerializationHelper.GetPropertyCached<bool>(reader,  this, options,  "IsNativelyCompiled" , true) ;
                XmlSerializationHelper.GetPropertyCached<bool>(reader,  this, options,  "IsSchemaBound" , true) ;
                XmlSerializationHelper.GetPropertyCached<bool>(reader,  this, options,  "IsSchemaOwned" , true) ;
                XmlSerializationHelper.GetPropertyCached<bool>(reader,  this, options,  "IsSystemObject" , true) ;
                XmlSerializationHelper.GetPropertyCached<string>(reader,  this, options,  "MethodName" , true) ;
                XmlSerializationHelper.GetPropertyCached<string>(reader,  this, options,  "Owner" , true) ;
                XmlSerializationHelper.GetPropertyCached<bool>(reader,  this, options,  "QuotedIdentifierStatus" , true) ;
                XmlSerializationHelper.GetPropertyCached<bool>(reader,  this, options,  "ReturnsNullOnNullInput" , true) ;
                XmlSerializationHelper.GetPropertyCached<string>(reader,  this, options,  "TableVariableName" , true) ;
                XmlSerializationHelper.GetPropertyCached<string>(reader,  this, options,  "Name" , true) ;
                XmlSerializationHelper.GetPropertyCached<string>(reader,  this, options,  "Schema" , true) ;
                XmlSerializationHelper.GetPropertyCached<string>(reader,  this, options,  "TextBody" , true) ;
                XmlSerializationHelper.GetPropertyCached<string>(reader,  this, options,  "TextHeader" , true) ;
                XmlSerializationHelper.GetPropertyCached<bool>(reader,  this, options,  "TextMode" , true) ;
                // The inherited State and UserData are loaded here so that ToXml can write them
                // back.
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader,  this, options,  "State" , true) ;
                XmlSerializationHelper.GetPropertyCached<object>(reader,  this, options,  "UserData" , true) ;
                // Urn is the only child object loaded with a null default. The calls below pass a
                // factory that builds an empty wrapper with no SMO source and this object as
                // parent.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader,  this, options,  "Urn", null );
                XmlSerializationHelper.GetPropertyObjectCached(reader,  this, options,  "ExtendedProperties", () => new ExtendedPropertyCollection( null, this ));
                XmlSerializationHelper.GetPropertyObjectCached(reader,  this, options,  "Parameters", () => new UserDefinedFunctionParameterCollection( null, this ));
                XmlSerializationHelper.GetPropertyObjectCached(reader,  this, options,  "Indexes", () => new IndexCollection( null, this ));
                XmlSerializationHelper.GetPropertyObjectCached(reader,  this, options,  "Columns", () => new ColumnCollection( null, this ));
                XmlSerializationHelper.GetPropertyObjectCached(reader,  this, options,  "OrderColumns", () => new OrderColumnCollection( null, this ));
                XmlSerializationHelper.GetPropertyObjectCached(reader,  this, options,  "Checks", () => new CheckCollection( null, this ));
                // DataType gets the same kind of factory as the collections: a DataType with a
                // null SMO value and this object as parent.
                XmlSerializationHelper.GetPropertyObjectCached(reader,  this, options,  "DataType", () => new DataType( null, this ));
                // Properties uses a factory too, but SqlPropertyCollection takes its arguments in
                // the opposite order: this object first, then null.
                XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties",
                    () => new SqlPropertyCollection(this, null)); 
            }
            // Also reached on every call after the first load, so getters keep reading the cache
            // once a reader is set.
            return true;
        }
    }//eoc
}
